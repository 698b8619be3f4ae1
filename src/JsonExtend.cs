using System;
using System.Globalization;
using LitJson;

/// <summary>
/// LitJson conversions the replies, tables and saved data need beyond LitJson's own: DateTime to
/// and from "yyyy-MM-dd HH:mm:ss" text, numbers of another kind (1.0 into an int, a big number
/// into an int, numeric text into a number) and numbers into string fields.
/// </summary>
public static class JsonExtend
{
	public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

	static readonly string[] s_dateFormats = {
		DATE_FORMAT,
		"yyyy-MM-dd HH:mm:ss.fff",
		"yyyy-MM-ddTHH:mm:ss",
		"yyyy-MM-ddTHH:mm:ss.fff",
		"yyyy/MM/dd HH:mm:ss",
		"yyyy-MM-dd",
		"yyyy/MM/dd",
		"MM/dd/yyyy HH:mm:ss",
	};

	/// <summary>
	/// Registers the conversions; calling it again is harmless.
	/// </summary>
	public static void AddExtentds()
	{
		// DateTime
		JsonMapper.RegisterExporter<DateTime>((value, writer) => writer.Write(value.ToString(DATE_FORMAT, CultureInfo.InvariantCulture)));
		JsonMapper.RegisterImporter<string, DateTime>(ParseDate);

		// int
		JsonMapper.RegisterImporter<long, int>((value) => Convert.ToInt32(value));
		JsonMapper.RegisterImporter<double, int>((value) => Convert.ToInt32(value));
		JsonMapper.RegisterImporter<string, int>((value) => (int)ParseNumber(value));
		JsonMapper.RegisterImporter<bool, int>((value) => value ? 1 : 0);

		// long
		JsonMapper.RegisterImporter<double, long>((value) => Convert.ToInt64(value));
		JsonMapper.RegisterImporter<string, long>((value) => (long)ParseNumber(value));

		// float and double
		JsonMapper.RegisterImporter<int, float>((value) => (float)value);
		JsonMapper.RegisterImporter<long, float>((value) => (float)value);
		JsonMapper.RegisterImporter<double, float>((value) => (float)value);
		JsonMapper.RegisterImporter<string, float>((value) => (float)ParseNumber(value));
		JsonMapper.RegisterImporter<long, double>((value) => (double)value);
		JsonMapper.RegisterImporter<string, double>((value) => ParseNumber(value));

		// bool
		JsonMapper.RegisterImporter<int, bool>((value) => value != 0);
		JsonMapper.RegisterImporter<string, bool>((value) => value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase));

		// string
		JsonMapper.RegisterImporter<int, string>((value) => value.ToString(CultureInfo.InvariantCulture));
		JsonMapper.RegisterImporter<long, string>((value) => value.ToString(CultureInfo.InvariantCulture));
		JsonMapper.RegisterImporter<double, string>((value) => value.ToString("R", CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Empty text is DateTime.MinValue (no date).
	/// </summary>
	static DateTime ParseDate(string value)
	{
		if (string.IsNullOrEmpty(value))
			return DateTime.MinValue;

		DateTime date;
		if (DateTime.TryParseExact(value, s_dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
			return date;
		return DateTime.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Empty text is 0.
	/// </summary>
	static double ParseNumber(string value)
	{
		if (string.IsNullOrEmpty(value))
			return 0;
		return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
	}
}
