using System;
using System.Numerics;

namespace EvmeVia
{
    /// <summary>
    /// Represents an elliptic curve y^2 = x^3 + A*x + B (mod P).
    /// </summary>
    public class EllipticCurve
    {
        private readonly BigInteger prime;
        private readonly BigInteger a;
        private readonly BigInteger b;
    
        /// <summary>
        /// The point at infinity, the identity of point addition.
        /// </summary>
        public static readonly EllipticCurvePoint TrivialPoint = new EllipticCurvePoint(0, 1);
    
        /// <summary>
        /// The P parameter (shared elliptic curve parameter).
        /// </summary>
        public BigInteger Prime
        {
            get { return this.prime; }
        }
    
        /// <summary>
        /// The A parameter (first fixed addend).
        /// </summary>
        public BigInteger A
        {
            get { return this.a; }
        }
    
        /// <summary>
        /// The B parameter (second fixed addend).
        /// </summary>
        public BigInteger B
        {
            get { return this.b; }
        }
    
        /// <summary>
        /// Instantiates a new elliptic curve.
        /// </summary>
        /// <param name="prime">The P parameter (shared elliptic curve parameter).</param>
        /// <param name="a">The first fixed addend.</param>
        /// <param name="b">The second fixed addend.</param>
        public EllipticCurve(BigInteger prime, BigInteger a, BigInteger b)
        {
            this.prime = prime;
            this.a = FiniteFieldMath.TrueMod(a, prime);
            this.b = FiniteFieldMath.TrueMod(b, prime);
        }
    
        public bool CheckIsOnCurve(EllipticCurvePoint value)
        {
            BigInteger xCubed = BigInteger.Pow(value.X, 3);
            BigInteger result = value.Y * value.Y - (xCubed + this.A * value.X + this.B);
            
            // BigInteger remainder takes the sign of the dividend, so a negative difference still
            // yields zero exactly when it is a multiple of Prime.
            return (result % this.Prime == BigInteger.Zero);
        }
    
        public EllipticCurvePoint Add(EllipticCurvePoint point1, EllipticCurvePoint point2)
        {
            if (point1 == TrivialPoint) return point2;
            if (point2 == TrivialPoint) return point1;
            BigInteger gamma;
            
            if (point1 == point2)
            {
                // A point with Y zero has a vertical tangent, so doubling it gives the identity;
                // this also avoids inverting zero.
                if (point1.Y == BigInteger.Zero) return TrivialPoint;
                gamma = ((3 * (point1.X * point1.X) + this.A) * FiniteFieldMath.ModularMultiplicativeInverse(2 * point1.Y, this.Prime));
            }
            else
            {
                // Distinct points sharing X lie on a vertical line, so their sum is the identity
                // and the slope denominator would be zero.
                if (point1.X == point2.X) return TrivialPoint;
                gamma = ((point2.Y - point1.Y) * FiniteFieldMath.ModularMultiplicativeInverse(point2.X - point1.X, this.Prime));
            }
            BigInteger targetX = BigInteger.Pow(gamma, 2) - point1.X - point2.X;
            BigInteger targetY = gamma * (point1.X - targetX) - point1.Y;
            
            return new EllipticCurvePoint(targetX, targetY, this.Prime);
        }
    
        public EllipticCurvePoint ScalarMultiply(EllipticCurvePoint basePoint, BigInteger magnitude)
        {
            if (magnitude < 0) throw new ArgumentOutOfRangeException(@"magnitude", magnitude, @"Magnitude cannot be negative.");
            if (magnitude == 0) return TrivialPoint;
    
            // Recursion walks the bits of magnitude from the most significant, doubling then
            // adding the base point for each set bit. For 5: 0, then P, then 2P, then 5P.
            // Recursion depth grows with the bit length of magnitude.
            EllipticCurvePoint result = this.ScalarMultiply(basePoint, magnitude / 2);
            result = this.Add(result, result);
            
            if ((magnitude & 1) != BigInteger.Zero)
            {
                result = this.Add(result, basePoint);
            }
            else
            {
                this.Add(result, basePoint);
            }
            return result;
        }
    }
}
