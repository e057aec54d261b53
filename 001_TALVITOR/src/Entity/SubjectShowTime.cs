/*
 * Lists seven subject display modes, with implicit values zero through six.
 */
namespace TALVITOR.Entity
{
    public enum SubjectShowTime
    {
        Examination,
        Test,
        View,
        RedoError,
        TestInCollect,
        TestInError,
        TestInWriteNote
    }
}
