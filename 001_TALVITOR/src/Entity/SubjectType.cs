/*
 * None is -1, so SingleSelect becomes zero and Relation seven.
 */
namespace TALVITOR.Entity
{
    public enum SubjectType
    {
        None = -1,
        SingleSelect,
        MultiSelect,
        Check,
        Text,
        Memo,
        SingleText,
        MultiGuess,
        Relation
    }
}
