/*
 * Parses text to numbers, falling back to 0 instead of throwing.
 */
namespace EvreTix.Common
{
    /// <summary>
    /// 数据转换,空值或非数字转为 0
    /// </summary>
    public static class DataConverter
    {
        public static int CLng(string input)
        {
            int value;
            // For example, null or "12a" gives 0, and "42" gives 42.
            return int.TryParse(input, out value) ? value : 0;
        }

        public static double CDouble(string input)
        {
            double value;
            return double.TryParse(input, out value) ? value : 0;
        }
    }
}
