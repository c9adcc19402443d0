using UnityEngine;

/// <summary>
/// Light obfuscation for figures kept in memory, so a memory scanner cannot find them by their
/// plain value. It is not encryption. Every int and every non-negative float comes back exactly,
/// and an encoded value never equals the plain one (encInt(0) is not 0).
/// </summary>
public static class SimpleEnc
{
	// 정수용 키. 0 이 아니어야 encInt(0) != 0 이 된다.
	private const int INT_KEY = 0x5A3C96E1;

	// 실수용 키. 부호 비트와 가수 비트만 뒤집고 지수 비트(0x7F800000)는 건드리지 않는다.
	// 그래서 유한한 값은 항상 유한한 값으로 바뀐다.
	private const int FLOAT_SIGN = unchecked((int)0x80000000);
	private const int FLOAT_MANTISSA_KEY = 0x005A3C96;
	private const int FLOAT_KEY = FLOAT_SIGN | FLOAT_MANTISSA_KEY;

	public static int encInt(int value)
	{
		return value ^ INT_KEY;
	}

	public static int decInt(int value)
	{
		return value ^ INT_KEY;
	}

	/// <summary>
	/// For non-negative floats. The sign bit is flipped, so the encoded value is negative (0 becomes
	/// a tiny negative number) and differs from the plain one.
	/// </summary>
	public static float encUFloat(float value)
	{
		return System.BitConverter.Int32BitsToSingle(System.BitConverter.SingleToInt32Bits(value) ^ FLOAT_KEY);
	}

	public static float decUFloat(float value)
	{
		return System.BitConverter.Int32BitsToSingle(System.BitConverter.SingleToInt32Bits(value) ^ FLOAT_KEY);
	}
}
