/// <summary>
/// Small helpers the windows use on arrays.
/// </summary>
public static class Expand
{
    /// <summary>
    /// Index of the first element equal to value, or -1.
    /// </summary>
    public static int IndexOf<T>(this T[] array, T value)
    {
        if (array == null)
        {
            return -1;
        }
        return System.Array.IndexOf(array, value);
    }
}
