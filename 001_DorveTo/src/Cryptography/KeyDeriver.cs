// Left out of the build: another version of the EllipticCurveDsa constructor (EvmeVia), which
// needs types that exist nowhere in these sources (SecretSource, SizeComparer, TypeRegistrar).
// Moved here from Security/WinTrust/WinVerifyTrustResult.cs.
using System;
using System.Security.Cryptography;
namespace Cryptography
{
    internal sealed partial class KeyDeriver : IDisposable
    {
        // Constructors
        public KeyDeriver(SecretSource secret, SizeComparer size, KeySizes keySizes, int iterations) : base()
        {
            this.m_extractor = new RNGCryptoServiceProvider();
            this.m_kdf = new SHA1CryptoServiceProvider();
            if (secret == null)
            {
                throw new ArgumentNullException(m_stringResolver.Invoke(107392664));
            }
            if (SizeComparer.LessOrEqual(size, 0L))
            {
                throw new ArgumentOutOfRangeException(m_stringResolver.Invoke(107392687), size, m_stringResolver.Invoke(107393230));
            }
            // Both key-size bounds must be at or below size, or the constructor throws.
            if (SizeComparer.Greater(keySizes.GetLowerBound(), size) || SizeComparer.Greater(keySizes.GetUpperBound(), size))
            {
                throw new ArgumentOutOfRangeException(m_stringResolver.Invoke(107392634), keySizes, m_stringResolver.Invoke(107392653));
            }
            // Capping iterations at 268435455 keeps iterations * 8 below the int limit (268435455
            // * 8 = 2147483640), so the shift count below cannot overflow.
            if (268435455 < iterations)
            {
                throw new ArgumentOutOfRangeException(m_stringResolver.Invoke(107393044), iterations, string.Format(m_stringResolver.Invoke(107393063), int.MaxValue));
            }
            // Size may not exceed 2 to the power of (iterations * 8); for example, 1 iteration
            // allows a size of up to 256.
            if (SizeComparer.Greater(size, SizeComparer.ShiftLeft(SizeComparer.One(), iterations * 8)))
            {
                throw new ArgumentOutOfRangeException(m_stringResolver.Invoke(107393044), iterations, m_stringResolver.Invoke(107392982));
            }
            this.m_secret = secret;
            this.m_size = size;
            this.m_keySizes = keySizes;
            this.m_iterations = iterations;
            // This cannot overflow, because of the cap above.
            this.m_doubleIterations = 2 * iterations;
        }

        static KeyDeriver()
        {
            TypeRegistrar.Register(typeof(KeyDeriver));
        }
    }
}
