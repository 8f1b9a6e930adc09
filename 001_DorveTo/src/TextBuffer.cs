using System;

internal sealed class TextBuffer : IDisposable {
	private CharBuffer buffer = EmptyBuffer;
	public CharBuffer Storage {
		get { CharBuffer a = buffer; return a; }
	}
	public void Dispose() { if (SingletonHolder176.kns(buffer) == false) { SingletonHolder261.kug(buffer); buffer = EmptyBuffer; } }
	/// <summary>
	/// Doubles a nonzero current size and takes the request if still larger: size 16, request 20
	/// gives 32; request 40 gives 40. The size counts as 0 when kns is true.
	/// </summary>
	public void EnsureCapacity(int capacity) { int a = (SingletonHolder176.kns(buffer) == true) ? 0 : SingletonHolder262.kui(buffer); if (capacity > a) { if (a > 0) { a <<= 1; } if (capacity > a) { a = capacity; } if (SingletonHolder176.kns(buffer) == false) { SingletonHolder261.kug(buffer); } buffer = SingletonHolder263.kuk(a); } }
	/// <summary>
	/// Returns null for a length of zero or less, or when kns is true. Otherwise the length is
	/// clipped to kui(buffer).
	/// </summary>
	public string ReadString(int length) { if (0 < length && SingletonHolder176.kns(buffer) == false) { if (length > SingletonHolder262.kui(buffer)) { length = SingletonHolder262.kui(buffer); } return SingletonHolder265.kuo(SingletonHolder264.kum(buffer), length); } return (null); }
	/// <summary>
	/// When kus finds no ':', the position of '\0' is used instead. If that position is 1 or less,
	/// the result is null.
	/// </summary>
	public string ReadValue(int length) { string a = SingletonHolder266.kuq(this, length); if (StringEmptyChecker.IsNullOrWhiteSpace(a) == false) { int b = SingletonHolder267.kus(a, ':', 1); if (-1 == b) { if (1 < (b = SingletonHolder268.kuu(a, '\0'))) { a = SelfHolder396.jkh(a, 1, b - 1); } else { a = null; } } else { a = SelfHolder396.jkh(a, 1, b - 1); } } return (a); }
	private static readonly CharBuffer EmptyBuffer = SingletonHolder269.kuw();
}
