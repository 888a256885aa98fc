namespace Extensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Sets every element of the array to the value.
        /// </summary>
        public static void Fill<T>(this T[] array, T value)
        {
            System.Array.Fill(array, value);
        }
    }
}
