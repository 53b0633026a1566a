// The game's helpers on LitJson's JsonData: a table cell read as a number or a string, whichever JSON type it was written as.
using System.Globalization;
using LitJson;

public static class JsonDataExtensions
{
    public static int ValueAsInt(this JsonData data)
    {
        if (data.IsInt) return (int)data;
        return (int)data.ValueAsDouble();
    }

    public static double ValueAsDouble(this JsonData data)
    {
        if (data.IsDouble) return (double)data;
        if (data.IsInt) return (int)data;
        if (data.IsLong) return (long)data;
        if (data.IsString) return double.Parse((string)data, CultureInfo.InvariantCulture);
        return 0;
    }

    public static string ValueAsString(this JsonData data)
    {
        if (data.IsString) return (string)data;
        return data.ToString();
    }
}
