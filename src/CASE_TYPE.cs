/// <summary>
/// How SetLocalizedText shapes its text; NORMAL keeps it as written.
/// </summary>
public enum CASE_TYPE
{
    UPPER_FIRST,
    UPPER,
    LOWER,
    DVOJBODKA,
    NORMAL,
}
