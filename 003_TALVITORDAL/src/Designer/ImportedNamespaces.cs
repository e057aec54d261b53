// Namespaces that the Designer files import but take no type from; they are declared here so
// that those using directives resolve.
namespace TALVITOR.Entity.Component { }
