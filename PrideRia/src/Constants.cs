/// <summary>
/// Node names of the project file (DataStore keys, whose levels are separated by backslashes):
/// Project\Reference\... and Project\Groups\Group{ID}\.... Project itself ends without a
/// separator, because clsReference deletes that node by this key.
/// </summary>
internal static class Constants
{
    internal const string Project = "Project";
    internal const string Groups = "\\Groups";
    internal const string Group = "Group\\";
    internal const string Reference = "\\Reference\\";
    internal const string Type = "Type";
    internal const string Values = "Values";

    internal static class ClsWave
    {
        internal const string FileName = "FileName";
    }

    internal static class ClsGroup
    {
        internal const string ID = "ID";
    }
}
