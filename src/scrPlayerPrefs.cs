using UnityEngine;
using System.Globalization;

/// <summary>
/// PlayerPrefs storage for the values the PlayerPrefs save point (scrSave_old) keeps: a position,
/// a rotation, a Vector2, and arrays of Vector3, bool and float, each under its own string key.
/// Every key holds one text record, fields separated by '|':
///   tag|count|components...
/// tag is the ArrayType number of the element type, count the number of elements, then each
/// element's components in order: x y for Vector2, x y z for Vector3, x y z w for Quaternion, the
/// value for float, 1 or 0 for bool. A single vector or rotation is a record of one element.
/// For example, a Vector3 array of two is "5|2|1|0|-2.5|0.1|0.2|0.3" and an empty bool array is "2|0".
/// Floats are written in round-trip form with the invariant culture, so each reads back bit for
/// bit in any locale, and count keeps an array's length, an empty array included.
/// A missing key, a record of another type or a damaged record reads as zero (identity for a
/// rotation) or as an empty array; DoScene, DoIcons and SetOptions skip an empty array.
/// </summary>
public static class scrPlayerPrefs
{
	public static void SetVector3 (string key, Vector3 value)
	{
		SetVector3Array(key, new Vector3[] {value});
	}

	public static Vector3 GetVector3 (string key)
	{
		Vector3[] stored = GetVector3Array(key);
		if (stored.Length != 1) return Vector3.zero;
		return stored[0];
	}

	public static void SetQuaternion (string key, Quaternion value)
	{
		PlayerPrefs.SetString(key, string.Join("|", new string[] {
			((int)ArrayType.Quaternion).ToString(CultureInfo.InvariantCulture), "1",
			value.x.ToString("R", CultureInfo.InvariantCulture),
			value.y.ToString("R", CultureInfo.InvariantCulture),
			value.z.ToString("R", CultureInfo.InvariantCulture),
			value.w.ToString("R", CultureInfo.InvariantCulture)}));
	}

	public static Quaternion GetQuaternion (string key)
	{
		string[] fields = PlayerPrefs.GetString(key).Split('|');
		Quaternion value = Quaternion.identity;
		if (fields.Length != 6 || fields[0] != ((int)ArrayType.Quaternion).ToString(CultureInfo.InvariantCulture) || fields[1] != "1"
			|| !float.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value.x)
			|| !float.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out value.y)
			|| !float.TryParse(fields[4], NumberStyles.Float, CultureInfo.InvariantCulture, out value.z)
			|| !float.TryParse(fields[5], NumberStyles.Float, CultureInfo.InvariantCulture, out value.w))
			return Quaternion.identity;
		return value;
	}

	public static void SetVector2 (string key, Vector2 value)
	{
		PlayerPrefs.SetString(key, string.Join("|", new string[] {
			((int)ArrayType.Vector2).ToString(CultureInfo.InvariantCulture), "1",
			value.x.ToString("R", CultureInfo.InvariantCulture),
			value.y.ToString("R", CultureInfo.InvariantCulture)}));
	}

	public static Vector2 GetVector2 (string key)
	{
		string[] fields = PlayerPrefs.GetString(key).Split('|');
		Vector2 value = new Vector2(0, 0);
		if (fields.Length != 4 || fields[0] != ((int)ArrayType.Vector2).ToString(CultureInfo.InvariantCulture) || fields[1] != "1"
			|| !float.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value.x)
			|| !float.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out value.y))
			return new Vector2(0, 0);
		return value;
	}

	public static void SetVector3Array (string key, Vector3[] value)
	{
		// A null array is stored as an empty one.
		if (value == null) value = new Vector3[0];
		string[] fields = new string[2 + value.Length * 3];
		fields[0] = ((int)ArrayType.Vector3).ToString(CultureInfo.InvariantCulture);
		fields[1] = value.Length.ToString(CultureInfo.InvariantCulture);
		for (int i = 0; i < value.Length; i++)
		{
			fields[2 + i*3] = value[i].x.ToString("R", CultureInfo.InvariantCulture);
			fields[3 + i*3] = value[i].y.ToString("R", CultureInfo.InvariantCulture);
			fields[4 + i*3] = value[i].z.ToString("R", CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join("|", fields));
	}

	public static Vector3[] GetVector3Array (string key)
	{
		string[] fields = PlayerPrefs.GetString(key).Split('|');
		int count;
		// The count must match the number of fields exactly, so a cut record is not half read.
		if (fields.Length < 2 || fields[0] != ((int)ArrayType.Vector3).ToString(CultureInfo.InvariantCulture)
			|| !int.TryParse(fields[1], NumberStyles.None, CultureInfo.InvariantCulture, out count)
			|| fields.Length != 2 + (long)count * 3)
			return new Vector3[0];
		Vector3[] value = new Vector3[count];
		for (int i = 0; i < count; i++)
		{
			if (!float.TryParse(fields[2 + i*3], NumberStyles.Float, CultureInfo.InvariantCulture, out value[i].x)
				|| !float.TryParse(fields[3 + i*3], NumberStyles.Float, CultureInfo.InvariantCulture, out value[i].y)
				|| !float.TryParse(fields[4 + i*3], NumberStyles.Float, CultureInfo.InvariantCulture, out value[i].z))
				return new Vector3[0];
		}
		return value;
	}

	public static void SetBoolArray (string key, bool[] value)
	{
		if (value == null) value = new bool[0];
		string[] fields = new string[2 + value.Length];
		fields[0] = ((int)ArrayType.Bool).ToString(CultureInfo.InvariantCulture);
		fields[1] = value.Length.ToString(CultureInfo.InvariantCulture);
		for (int i = 0; i < value.Length; i++)
		{
			fields[2 + i] = value[i] ? "1" : "0";
		}
		PlayerPrefs.SetString(key, string.Join("|", fields));
	}

	public static bool[] GetBoolArray (string key)
	{
		string[] fields = PlayerPrefs.GetString(key).Split('|');
		int count;
		if (fields.Length < 2 || fields[0] != ((int)ArrayType.Bool).ToString(CultureInfo.InvariantCulture)
			|| !int.TryParse(fields[1], NumberStyles.None, CultureInfo.InvariantCulture, out count)
			|| fields.Length != 2 + (long)count)
			return new bool[0];
		bool[] value = new bool[count];
		for (int i = 0; i < count; i++)
		{
			if (fields[2 + i] == "1") value[i] = true;
			else if (fields[2 + i] != "0") return new bool[0];
		}
		return value;
	}

	public static void SetFloatArray (string key, float[] value)
	{
		if (value == null) value = new float[0];
		string[] fields = new string[2 + value.Length];
		fields[0] = ((int)ArrayType.Float).ToString(CultureInfo.InvariantCulture);
		fields[1] = value.Length.ToString(CultureInfo.InvariantCulture);
		for (int i = 0; i < value.Length; i++)
		{
			fields[2 + i] = value[i].ToString("R", CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join("|", fields));
	}

	public static float[] GetFloatArray (string key)
	{
		string[] fields = PlayerPrefs.GetString(key).Split('|');
		int count;
		if (fields.Length < 2 || fields[0] != ((int)ArrayType.Float).ToString(CultureInfo.InvariantCulture)
			|| !int.TryParse(fields[1], NumberStyles.None, CultureInfo.InvariantCulture, out count)
			|| fields.Length != 2 + (long)count)
			return new float[0];
		float[] value = new float[count];
		for (int i = 0; i < count; i++)
		{
			if (!float.TryParse(fields[2 + i], NumberStyles.Float, CultureInfo.InvariantCulture, out value[i]))
				return new float[0];
		}
		return value;
	}
}
