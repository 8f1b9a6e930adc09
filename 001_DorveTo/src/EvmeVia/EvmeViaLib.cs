/*
 * Represents elliptic curve points and provides the IsCrypto facade, which signs and verifies text
 * messages using keys exchanged as Base64 strings. IsCrypto picks one of three hard-coded curve
 * parameter sets by key length (5, 10 or 16) and passes raw bytes to an EllipticCurveDsa. It
 * converts Base64 to bytes on the way in and bytes back to Base64 on the way out, and messages are
 * signed as their UTF-8 bytes. EllipticCurvePoint stores two coordinates and serialises them as
 * two equal-width big-endian halves through BigIntegerUtils, while FiniteFieldMath supplies
 * sign-correct modular reduction, powers and a Fermat-based inverse. Key failures surface as the
 * KeyException family, with Base64 format errors mapped to KeyIOException.
 */
using System;
using System.Numerics;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;


namespace EvmeVia
{
  /// <summary>
  /// This structure represents a point on an elliptic curve.
  /// </summary>
  public struct EllipticCurvePoint
  {
    /// <summary>
    /// Readonly backing fields make the point immutable once constructed; the properties only
    /// expose them.
    /// </summary>
    private readonly BigInteger x;
    public readonly BigInteger X { get { return x; } }
    private readonly BigInteger y;
    public readonly BigInteger Y { get { return y; } }

    /// <summary>
    /// Stores the coordinates exactly as given, with no reduction, so a negative coordinate
    /// survives until Encode rejects it.
    /// </summary>
    public EllipticCurvePoint(BigInteger x, BigInteger y)
    {
      this.x = x;
      this.y = y;
    }

    /// <summary>
    /// Reduces both coordinates into the range 0 to divisor minus 1 (for a positive divisor) via
    /// TrueMod; for example x = -3 with divisor 7 is stored as 4.
    /// </summary>
    public EllipticCurvePoint(BigInteger x, BigInteger y, BigInteger divisor)
    {
      if (divisor == 0)
        throw new ArgumentOutOfRangeException("divisor", divisor, "Cannot be zero (0).");
      this.x = FiniteFieldMath.TrueMod(x, divisor);
      this.y = FiniteFieldMath.TrueMod(y, divisor);
    }

    /// <summary>
    /// Produces a fixed-width big-endian encoding where the first half of the buffer holds X and
    /// the second half holds Y, each left-padded with zeros. With length 4 and point (1, 258) the
    /// result is {0, 1, 1, 2}. The length must be positive and even so both halves have equal
    /// width.
    /// </summary>
    public byte[] Encode(int length)
    {
      if (length <= 0)
        throw new ArgumentOutOfRangeException("length", length, "Positive length expected.");
      if (length % 2 != 0)
        throw new ArgumentOutOfRangeException("length", length, "Even length expected.");

      var result = new byte[length];
      var eltLength = length / 2;

      byte[] encodedX, encodedY;

      try
      {
        encodedX = BigIntegerUtils.ConvertToByteArray(this.X, eltLength);
        encodedY = BigIntegerUtils.ConvertToByteArray(this.Y, eltLength);
      }
      catch (ArgumentOutOfRangeException)
      {
        // A coordinate that does not fit in half the buffer, or is negative, is reported against
        // the total length argument, since that is the value the caller chose.
        throw new ArgumentOutOfRangeException("length", length, "Not enough storage to encode elliptic curve point.");
      }

      encodedX.CopyTo(result, 0);
      encodedY.CopyTo(result, eltLength);

      return result;
    }

    /// <summary>
    /// Inverse of Encode: splits the buffer into two equal halves and reads each as an unsigned
    /// big-endian integer, so decoding p.Encode(n) returns p whenever Encode succeeded. An empty
    /// array passes both checks and decodes to (0, 0).
    /// </summary>
    public static EllipticCurvePoint Decode(byte[] encodedPoint)
    {
      if (encodedPoint == null)
        throw new ArgumentNullException("encodedPoint");
      if (encodedPoint.Length % 2 == 1)
        throw new ArgumentOutOfRangeException("encodedPoint", encodedPoint, "Even-length buffer required.");

      int eltLength = encodedPoint.Length / 2;

      byte[] encodedX = new byte[eltLength], encodedY = new byte[eltLength];

      Array.Copy(encodedPoint, 0, encodedX, 0, eltLength);
      Array.Copy(encodedPoint, eltLength, encodedY, 0, eltLength);

      var x = BigIntegerUtils.ConvertToBigInteger(encodedX);
      var y = BigIntegerUtils.ConvertToBigInteger(encodedY);

      // Uses the non-reducing constructor because no modulus is known here; the decoded values are
      // never negative.
      return new EllipticCurvePoint(x, y);
    }

    /// <summary>
    /// Value equality on both coordinates; both operators and the object override route here.
    /// </summary>
    public bool Equals(EllipticCurvePoint other)
    {
      return this.X == other.X && this.Y == other.Y;
    }

    public static bool operator ==(EllipticCurvePoint left, EllipticCurvePoint right)
    {
      return left.Equals(right);
    }

    public static bool operator !=(EllipticCurvePoint left, EllipticCurvePoint right)
    {
      return !(left == right);
    }

    public override bool Equals(object obj)
    {
      // The type test runs before the cast, so null or any other type yields false instead of an
      // invalid cast.
      return (obj is EllipticCurvePoint) && this == (EllipticCurvePoint)obj;
    }

    public override int GetHashCode()
    {
      // Combines the same two fields that Equals compares, so equal points always hash equally.
      return X.GetHashCode() ^ Y.GetHashCode();
    }

    public override string ToString()
    {
      // For the point (3, 5) this yields "X = 3, Y = 5".
      return "X = " + X.ToString() + ", Y = " + Y.ToString();
    }
  }


  // Custom Exceptions, implemented without message localization.
  // For more information, see https://msdn.microsoft.com/en-us/library/ms229064(v=vs.100).aspx and https://msdn.microsoft.com/en-us/library/vstudio/b44a31ye(v=vs.100).aspx.

  /// <summary>
  /// The base exception type for all key-related exceptions.
  /// </summary>
  [Serializable]
  public class KeyException : Exception
  {
    public KeyException()
    { }

    public KeyException(string message) : base(message)
    { }

    public KeyException(string message, Exception innerException) : base(message, innerException)
    { }

    /// <summary>
    /// The protected SerializationInfo constructor lets the [Serializable] type be rebuilt by
    /// runtime serialization, and each derived key exception chains to it.
    /// </summary>
    protected KeyException(SerializationInfo info, StreamingContext context) : base(info, context)
    { }
  }

  /// <summary>
  /// Exception type for all exceptions thrown during key generation.
  /// </summary>
  [Serializable]
  public class KeyGenerationException : KeyException
  {
    public KeyGenerationException()
    { }

    public KeyGenerationException(string message) : base(message)
    { }

    public KeyGenerationException(string message, Exception innerException) : base(message, innerException)
    { }

    protected KeyGenerationException(SerializationInfo info, StreamingContext context) : base(info, context)
    { }
  }

  /// <summary>
  /// Exception type for all exceptions relating to key storage and IO.
  /// </summary>
  [Serializable]
  public class KeyIOException : KeyException
  {
    /// <summary>
    /// IsCrypto throws this type for an empty key file and for key text that is not valid Base64.
    /// </summary>
    public KeyIOException()
    { }

    public KeyIOException(string message) : base(message)
    { }

    public KeyIOException(string message, Exception innerException) : base(message, innerException)
    { }

    protected KeyIOException(SerializationInfo info, StreamingContext context) : base(info, context)
    { }
  }

  /// <summary>
  /// The exception type for all exceptions thrown during key verification.
  /// </summary>
  [Serializable]
  public class KeyValidationException : KeyException
  {
    public KeyValidationException()
    { }

    public KeyValidationException(string message) : base(message)
    { }

    public KeyValidationException(string message, Exception innerException) : base(message, innerException)
    { }

    protected KeyValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
    { }
  }

  #region IMPLEMENTATION DETAILS

  public static class FiniteFieldMath
  {
    #region Sub-routines

    /// <summary>
    /// C# % keeps the sign of the dividend, so a negative value is shifted by one extra divisor:
    /// for -3 and 7, -3 % 7 is -3, plus 7 gives 4, and 4 % 7 is 4. Non-negative values take the
    /// plain remainder.
    /// </summary>
    public static BigInteger TrueMod(BigInteger value, BigInteger divisor)
    {
      if (divisor == 0)
        throw new ArgumentOutOfRangeException("divisor", divisor, "Cannot be zero (0).");
      if (value < 0)
        return ((value % divisor) + divisor) % divisor;
      return value % divisor;
    }

    /// <summary>
    /// Reduces the base first because BigInteger.ModPow can return a negative result for a negative
    /// base. For value -2, exponent 3 and divisor 7, TrueMod gives 5, and 125 mod 7 is 6, which
    /// matches -8 mod 7.
    /// </summary>
    public static BigInteger TrueModPow(BigInteger value, BigInteger exponent, BigInteger divisor)
    {
      if (exponent < 0)
        throw new ArgumentOutOfRangeException("exponent", exponent, "Cannot be negative.");
      if (divisor == 0)
        throw new ArgumentOutOfRangeException("divisor", divisor, "Cannot be zero (0).");

      // A zero exponent returns 1 immediately, before any reduction takes place.
      if (exponent == 0) return 1;
      value = TrueMod(value, divisor);
      return BigInteger.ModPow(value, exponent, divisor);
    }

    //  Using Fermat's Little Theorem to determine a division inverse in Function
    //  divisor cannot be 0, or exception will be thrown.
    public static BigInteger ModularMultiplicativeInverse(BigInteger value, BigInteger divisor)
    {
      // With prime divisor 7 and value 3, the power 3^5 = 243 leaves remainder 5, and 3 * 5 = 15
      // is 1 mod 7, so 5 is the inverse.
      if (divisor == 0)
        throw new ArgumentOutOfRangeException("divisor", divisor, "Cannot be zero (0).");

      // NOTE: This is based the presumption that the modulus is prime!
      //       See http://en.wikipedia.org/wiki/Fermat%27s_little_theorem.
      return FiniteFieldMath.TrueModPow(value, divisor - 2, divisor);
    }

    #endregion Sub-routines
  }

  /// <summary>
  /// Big-endian unsigned conversions between byte arrays and BigInteger, as keys and signatures
  /// are stored.
  /// </summary>
  public static class BigIntegerUtils
  {
    /// <summary>
    /// Reverses the big-endian input into the little-endian order that BigInteger's constructor
    /// expects, leaving one extra zero byte on top so the result is never read as negative. For
    /// example, {0x80} becomes {0x80, 0x00}, which is 128 rather than -128.
    /// </summary>
    public static BigInteger ConvertToBigInteger(byte[] bytes)
    {
      var littleEndian = new byte[bytes.Length + 1];
      for (int i = 0; i < bytes.Length; i++)
        littleEndian[i] = bytes[bytes.Length - 1 - i];
      return new BigInteger(littleEndian);
    }

    /// <summary>
    /// Exactly length bytes, padded with leading zeros; a negative value or one that does not
    /// fit throws ArgumentOutOfRangeException.
    /// </summary>
    public static byte[] ConvertToByteArray(BigInteger value, int length)
    {
      if (value.Sign < 0)
        throw new ArgumentOutOfRangeException("value", value, "Non-negative value expected.");
      byte[] littleEndian = value.ToByteArray();
      int count = littleEndian.Length;
      // ToByteArray appends a zero sign byte when the top bit is set (128 gives {0x80, 0x00}), and
      // dropping it yields the true magnitude width. The count > 1 guard keeps zero, whose array
      // is {0x00}, at one byte, so zero with length 0 throws.
      if (count > 1 && littleEndian[count - 1] == 0)
        count--;
      if (count > length)
        throw new ArgumentOutOfRangeException("length", length, "Value does not fit in the given length.");
      var result = new byte[length];
      // Copies the little-endian bytes backwards from the end of result, so the leading bytes stay
      // zero; 128 written into length 3 gives {0x00, 0x00, 0x80}.
      for (int i = 0; i < count && i < length; i++)
        result[length - 1 - i] = littleEndian[i];
      return result;
    }
  }

  #endregion IMPLEMENTATION DETAILS



  public partial class IsCrypto
  {
    /// <summary>
    /// Filled once by the static constructor with 5, 10 and 16, and the instance constructor
    /// accepts only these lengths.
    /// </summary>
    public static ReadOnlyCollection<int> SupportedKeyLengths;

    /// <summary>
    /// Set once by either constructor, and all key generation, validation, signing and verification
    /// delegate to it.
    /// </summary>
    private readonly EllipticCurveDsa algorithm;
    public EllipticCurveDsa Algorithm { get { return algorithm; } }

    static IsCrypto()
    {
      var keyLengths = new List<int>();
      keyLengths.Add(5);
      keyLengths.Add(10);
      keyLengths.Add(16);
      SupportedKeyLengths = keyLengths.AsReadOnly();
    }

    /// <summary>
    /// Defaults to key length 5. The membership check runs before the switch, so the switch only
    /// ever sees listed lengths, and each length maps to its own parameter builder.
    /// </summary>
    public IsCrypto(int keyLength = 5)
    {
      if (!SupportedKeyLengths.Contains(keyLength))
        throw new ArgumentOutOfRangeException("keyLength", keyLength, "Unsupported key length.");

      switch (keyLength)
      {
        case 5: this.algorithm = IsCrypto_New_v020(); break;
        case 10: this.algorithm = IsCrypto_New_v031(); break;
        case 16: this.algorithm = IsCrypto_New_v033(); break;
      }
    }

    /// <summary>
    /// Lets a caller supply a prebuilt algorithm instead of one of the built-in parameter sets;
    /// null is rejected.
    /// </summary>
    public IsCrypto(EllipticCurveDsa algorithm)
    {
      if (algorithm == null)
        throw new ArgumentNullException("algorithm");
      this.algorithm = algorithm;
    }

    #region DIRECT FUNCTIONAL INTERFACE

    /// <summary>
    /// Both keys are returned as Base64 text of the bytes the algorithm produced, and the raw
    /// private-key buffer is zeroed after encoding.
    /// </summary>
    public void GenerateKeyPair(out string privateKey, out string publicKey)
    {
      byte[] privateKeyBytes, publicKeyBytes;
      Algorithm.GenerateKeyPair(out privateKeyBytes, out publicKeyBytes);
      privateKey = Convert.ToBase64String(privateKeyBytes);
      publicKey = Convert.ToBase64String(publicKeyBytes);
      Array.Clear(privateKeyBytes, 0, privateKeyBytes.Length);
    }

    /// <summary>
    /// Returns the trimmed file text itself, not the decoded bytes. Decoding only checks the Base64
    /// form before ValidatePrivateKey examines the bytes, and anything that validation throws
    /// reaches the caller.
    /// </summary>
    public string LoadAndValidatePrivateKey(string keyFilePath)
    {
      if (keyFilePath == null)
        throw new ArgumentNullException("keyFilePath");

      string privateKey = IO_ReadAndTest(keyFilePath);

      byte[] inputBytes;
      try
      {
        inputBytes = Convert.FromBase64String(privateKey);
      }
      catch (FormatException formatException)
      {
        throw new KeyIOException("The input string is not formatted as expected, and therefore " +
                                 "cannot be parsed as a valid key.", formatException);
      }

      Algorithm.ValidatePrivateKey(inputBytes);

      return privateKey;
    }

    /// <summary>
    /// Mirrors LoadAndValidatePrivateKey but checks the decoded bytes with ValidatePublicKey.
    /// </summary>
    public string LoadAndValidatePublicKey(string keyFilePath)
    {
      if (keyFilePath == null)
        throw new ArgumentNullException("keyFilePath");

      string publicKey = IO_ReadAndTest(keyFilePath);

      byte[] inputBytes;
      try
      {
        inputBytes = Convert.FromBase64String(publicKey);
      }
      catch (FormatException formatException)
      {
        throw new KeyIOException("The input string is not formatted as expected, and therefore " +
                                 "cannot be parsed as a valid key.", formatException);
      }

      Algorithm.ValidatePublicKey(inputBytes);

      return publicKey;
    }

    /// <summary>
    /// Returns the Base64 encoding of the bytes that Algorithm.Sign produces over the message's
    /// UTF-8 bytes. A key that is not Base64 throws KeyIOException, and the decoded key buffer is
    /// cleared once signing returns.
    /// </summary>
    public string SignMessage(string message, string privateKey)
    {
      if (message == null)
        throw new ArgumentNullException("message");
      if (privateKey == null)
        throw new ArgumentNullException("privateKey");

      byte[] privateKeyBytes;
      try
      {
        privateKeyBytes = Convert.FromBase64String(privateKey);
      }
      catch (FormatException formatException)
      {
        throw new KeyIOException("The input string is not formatted as expected, and therefore " +
                                 "cannot be parsed as a valid key.", formatException);
      }

      var csprng = RandomNumberGenerator.Create();
      var messageBytes = IO_ProduceBytes(csprng, message);
      string messageHash = Convert.ToBase64String(Algorithm.Sign(messageBytes, privateKeyBytes));
      Array.Clear(privateKeyBytes, 0, privateKeyBytes.Length);
      return messageHash;
    }

    /// <summary>
    /// Unlike SignMessage, malformed Base64 in the key or the signature returns false rather than
    /// throwing. The message becomes bytes exactly as in SignMessage, so both sides work on the
    /// same input.
    /// </summary>
    public bool VerifyMessage(string signature, string message, string publicKey)
    {
      if (signature == null)
        throw new ArgumentNullException("signature");
      if (message == null)
        throw new ArgumentNullException("message");
      if (publicKey == null)
        throw new ArgumentNullException("publicKey");

      byte[] publicKeyBytes, signatureBytes;
      try
      {
        publicKeyBytes = Convert.FromBase64String(publicKey);
        signatureBytes = Convert.FromBase64String(signature);
      }
      catch (FormatException)
      {
        return false; // Wrong data format means signature verification is invalid.
      }

      var csprng = RandomNumberGenerator.Create();
      var messageBytes = IO_ProduceBytes(csprng, message);
      return Algorithm.Verify(signatureBytes, messageBytes, publicKeyBytes);
    }

    /// <summary>
    /// The text of a key file, trimmed; an empty file is not a key.
    /// </summary>
    private static string IO_ReadAndTest(string keyFilePath)
    {
      // Errors from File.ReadAllText, such as a missing file, propagate unchanged; only an empty
      // or whitespace-only file becomes a KeyIOException.
      string text = System.IO.File.ReadAllText(keyFilePath).Trim();
      if (text.Length == 0)
        throw new KeyIOException("The key file is empty.");
      return text;
    }

    /// <summary>
    /// The bytes that are signed for a message: its UTF-8 encoding. Signing and verifying must
    /// produce the same bytes, so the generator adds nothing to them.
    /// </summary>
    private static byte[] IO_ProduceBytes(RandomNumberGenerator csprng, string message)
    {
      return Encoding.UTF8.GetBytes(message);
    }

    #endregion DIRECT FUNCTIONAL INTERFACE


    #region IsCrypto V 0.2.0

    /// <summary>
    /// Builds the key-length-5 parameter set from p, a and b, from G reduced modulo p by the
    /// three-argument constructor, and from n. These are passed to EllipticCurveDsa together with
    /// the key length 5.
    /// </summary>
    private static EllipticCurveDsa IsCrypto_New_v020()
    {
      var p = BigInteger.Parse("609974289077");
      var a = BigInteger.Parse("255468607911");
      var b = 619685643;
      var G = new EllipticCurvePoint(
        BigInteger.Parse("387449541599"),
        BigInteger.Parse("343490943736"), p);
      var n = BigInteger.Parse("609972751777");

      return new EllipticCurveDsa(new EllipticCurve(p, a, b), n, G, 5);
    }

    #endregion IsCrypto V 0.2.0


    #region IsCrypto V 0.3.1

    /// <summary>
    /// Built the same way as the length-5 set, for key length 10; G again goes through the reducing
    /// constructor with p.
    /// </summary>
    private static EllipticCurveDsa IsCrypto_New_v031()
    {
      var p = BigInteger.Parse("CURVE10_P_PLACEHOLDER");
      var a = BigInteger.Parse("CURVE10_A_PLACEHOLDER");
      var b = BigInteger.Parse("CURVE10_B_PLACEHOLDER");
      var G_X = BigInteger.Parse("CURVE10_GX_PLACEHOLDER");
      var G_Y = BigInteger.Parse("CURVE10_GY_PLACEHOLDER");
      var n = BigInteger.Parse("CURVE10_N_PLACEHOLDER");

      var G = new EllipticCurvePoint(G_X, G_Y, p);

      return new EllipticCurveDsa(new EllipticCurve(p, a, b), n, G, 10);
    }

    #endregion IsCrypto V 0.3.1

    #region IsCrypto V 0.3.3

    /// <summary>
    /// Parameter set for key length 16, built the same way and tagged with 16.
    /// </summary>
    private static EllipticCurveDsa IsCrypto_New_v033()
    {
      var p = BigInteger.Parse("CURVE16_P_PLACEHOLDER");
      var a = BigInteger.Parse("CURVE16_A_PLACEHOLDER");
      var b = BigInteger.Parse("CURVE16_B_PLACEHOLDER");
      var G_X = BigInteger.Parse("CURVE16_GX_PLACEHOLDER");
      var G_Y = BigInteger.Parse("CURVE16_GY_PLACEHOLDER");
      var n = BigInteger.Parse("CURVE16_N_PLACEHOLDER");

      var G = new EllipticCurvePoint(G_X, G_Y, p);

      return new EllipticCurveDsa(new EllipticCurve(p, a, b), n, G, 16);
    }

    #endregion IsCrypto V 0.3.3
  }
}
