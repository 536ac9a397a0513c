/// <summary>
/// App version helpers.
/// </summary>
public static class BuildUtil
{
    /// <summary>
    /// "major.minor.patch" as one number that rises with the version, e.g. "1.2.2" is 1002002 and
    /// "0.0.1" is 1; missing parts count as 0.
    /// </summary>
    public static int GetConvertIntAppVersion(string version)
    {
        string[] parts = version.Split('.');
        int result = 0;
        for (int index = 0; index < 3; index++)
        {
            int part = index < parts.Length ? int.Parse(parts[index]) : 0;
            result = result * 1000 + part;
        }

        return result;
    }
}
