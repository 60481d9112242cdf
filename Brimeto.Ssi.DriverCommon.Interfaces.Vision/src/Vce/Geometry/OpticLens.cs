using System;
using System.Linq;

namespace Brimeto.Vce.Geometry
{
    /// <summary>
    /// A virtual lens that describes the distortion in an image space.
    /// </summary>
    public class OpticLens
    {
        /// <summary>
        /// The <see cref="LensType"/> of an <see cref="OpticLens"/>.
        /// </summary>
        public enum LensType: int
        {
            /// <summary>
            /// An undefined <see cref="OpticLens"/>.
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// A simple rectilinear lens.  An image taken using this lens maps
            /// the camera ray direction to the image via a projection that
            /// maps the optic axis (the center of 
            /// the image) to the origin of the image, and the four corners
            /// of the image to the corners of a bounding square.
            /// </summary>
            Rectilinear = 1,
            /// <summary>
            /// A F-theta lens.  An image taken using this lens maps a given ray to an image
            /// via a projection that preserves the ratio of the angle between
            /// the camera ray and the optic axis to the distance from a point in the image
            /// to the center of the image.  This lens overcomes the 'fish-eye' effect incurred by
            /// the more common Equidistant lens model.
            /// </summary>
            FTheta = 2,
            }
        #region Private Members

        /// <summary>
        /// Analytic partial derivative resolution;
        /// </summary>
        private const double ap = 1e-12;
        /// <summary>
        /// The <see cref="Brimeto.Vce.Geometry.OpticLens.LensType"/> of the <see cref="OpticLens"/>.
        /// </summary>
        private LensType m_type;
        /// <summary>
        /// The list of lens parameters.
        /// </summary>
        private double[] m_distortion = new double[5];
        /// <summary>
        /// The Z axis decentering angle.
        /// </summary>
        private BiVector3D m_zdecenter = new BiVector3D(0.0, 0.0, 0.0);
        /// <summary>
        /// The angular magnification.
        /// </summary>
        private double m_angularMag = 1.0;
        #endregion


        #region Constructors

        /// <summary>
        /// Constructor to create a new, uninitialized <see cref="OpticLens"/> instance.
        /// </summary>
        public OpticLens()
        {
            ;
        }


        /// <summary>
        /// Constructor to create a new <see cref="OpticLens"/> instance.
        /// </summary>
        /// <param name="lensType">A <see cref="LensType"/> list describing the type of <see cref="OpticLens"/> being created.</param>
        /// <param name="lensDistortion">A list of <see cref="double"/>s describing the lens distortion.</param>
        /// <param name="decenteringAngle">A <see cref="BiVector3D"/> describing the decentering angle of the optic axis (the axis going through the screen perpendicularly to the center of the image).</param>
        /// <param name="angularMagnification">The angular magnification of the lens.</param>
        /// <exception cref="ArgumentOutOfRangeException"/>
        public OpticLens(OpticLens.LensType lensType, double[] lensDistortion,
            BiVector3D decenteringAngle, double angularMagnification)
        {

            // Decentering is modelled only in the image plane, so a nonzero Z component is
            // rejected.
            if( decenteringAngle.Z != 0.0 )
            {
                throw new ArgumentOutOfRangeException(
                    "The decentering angle for the Z axis must be 0.");
            }

            // At least four entries are required so that index 3, the first radial coefficient,
            // exists.
            if( lensDistortion.Length < 4 )
            {
                throw new ArgumentOutOfRangeException(
                    "The lens distortion parameters are too few.");
            }

            this.m_type = lensType;
            // The array is stored by reference, so later changes to the caller's array alter this
            // lens.
            this.m_distortion = lensDistortion;
            this.m_zdecenter = decenteringAngle;
            this.m_angularMag = angularMagnification;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Indicates whether the <see cref="OpticLens"/> instance is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                double[] ld = this.m_distortion;
                bool check = true;

                for (int i = 0; i < ld.Length; i++)
                {
                    if (double.IsNaN(ld[i]))
                    {
                        check = false;
                        break;
                    }
                }

                // An Unknown type makes the lens invalid. This is always the case for the
                // parameterless constructor.
                check = (this.m_type != LensType.Unknown & check) ? true : false;

                if (check && this.m_zdecenter.IsValid)
                {
                    // After the type, coefficient and decentering checks pass, only a NaN
                    // magnification can still make the lens invalid.
                    return !double.IsNaN(this.m_angularMag);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The <see cref="Brimeto.Vce.Geometry.OpticLens.LensType"/> of the <see cref="OpticLens"/>.
        /// </summary>
        public LensType Type
        {
            get
            {
                return this.m_type;
            }
        }

        /// <summary>
        /// The angular magnification.
        /// </summary>
        public double AngularMagnification
        {
            get
            {
                return this.m_angularMag;
            }
        }

        /// <summary>
        /// The list of <see cref="double"/>s used to define the lens.
        /// </summary>
        public double[] LensDistortion
        {
            get
            {
                // A copy is returned so that callers cannot change the lens coefficients.
                return (double[])this.m_distortion.Clone();
            }
        }


        /// <summary>
        /// The decentering angel for the <see cref="OpticLens"/>.
        /// </summary>
        public BiVector3D DecenteringAngle
        {
            get
            {
                return this.m_zdecenter.Clone();
            }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Calculates the exit (image) angle for a ray in the object space.
        /// </summary>
        /// <param name="objectAngle">The <see cref="BiVector3D"/> describing the object ray angle in camera
        /// frame coordinates.</param>
        /// <returns>The <see cref="BiVector3D"/> describing the corresponding image angle for that
        /// object angle.</returns>
        /// <exception cref="InvalidOperationException"/>
        public BiVector3D ExitAngle(BiVector3D objectAngle)
        {
            // Invalid input yields BiVector3D.Invalid instead of an exception. The type check
            // below runs only for a valid but nonzero angle.
            if (!this.IsValid || !objectAngle.IsValid)
            {
                return BiVector3D.Invalid;
            }

            //Calculate fundamental projection
            double angle = objectAngle.Magnitude;
            // The square is negated here so that each step of the series flips the sign as the
            // power grows.
            double angle2 = -angle * angle;
            double angle4;
            BiVector3D ia, z;
            Spinor3D m;
            ia = BiVector3D.Zero;
            // A zero angle keeps the fundamental projection at zero, so Direction is never taken
            // of a zero vector.
            if (!objectAngle.Equals(BiVector3D.Zero))
            {
                switch (this.m_type)
                {
                    case LensType.Rectilinear:
                        ia = m_angularMag * objectAngle;
                        break;
                    case LensType.FTheta:
                        // The F-theta projection bends the magnitude through atan and keeps the
                        // direction. EntranceAngle undoes this step with tan.
                        ia = m_angularMag * Math.Atan(angle) * objectAngle.Direction;
                        break;
                    default:
                        throw new InvalidOperationException(
                            "The lens type is invalid for this operation.");
                }
            }

            //Calculate optical distortion
            double distortion = 0.0;
            angle4 = angle2;
            // Only odd indices from 3 upward are used as radial coefficients, and each takes the
            // next even power of the angle with alternating sign. For a magnitude of 0.1, index 3
            // is scaled by -0.01, index 5 by 0.0001 and index 7 by -0.000001.
            for (int i = 3; i < m_distortion.Length; i += 2)
            {
                distortion += m_distortion[i] * angle4;
                angle4 *= angle2;
            }
            // The radial term scales the undistorted object angle, not the projected one.
            BiVector3D dv = distortion * objectAngle;


            //Calculate decentering distortion
            BiVector3D dv2 = 2.0 * angle2 * m_zdecenter;

            //Analytically calculate the Z-decentering distortion
            m = (objectAngle & m_zdecenter) & objectAngle;
            // The scalar part of this product is expected to vanish up to one machine epsilon; a
            // larger value means the result is not a pure bivector, so the method throws rather
            // than dropping it.
            if (Math.Abs(m.Scalar) > 2.220446049250313e-16)
            {
                throw new InvalidOperationException(
                    "Decentering angle math error.");
            }
            z = m.BiVector;

            //Return result
            return ia + dv + dv2 + z;
        }

        /// <summary>
        /// Calculates the entrance (object) angle for a ray in the object space.
        /// </summary>
        /// <param name="imageAngle">The <see cref="BiVector3D"/> describing the image ray angle in camera
        /// frame coordinates.</param>
        /// <exception cref="InvalidOperationException"/>
        public BiVector3D EntranceAngle(BiVector3D imageAngle)
        {
            // Invalid input returns BiVector3D.Invalid, matching ExitAngle.
            if (!this.IsValid || !imageAngle.IsValid)
            {
                return BiVector3D.Invalid;
            }
            // Zero maps to zero without iteration.
            if (imageAngle.Equals(BiVector3D.Zero))
            {
                return BiVector3D.Zero;
            }
            else
            {

                double normAngle = imageAngle.Magnitude;
                BiVector3D preRot2 = imageAngle.Direction;
                BiVector3D deviant;
                switch (this.m_type)
                {
                    case LensType.Rectilinear:
                        deviant = imageAngle / m_angularMag;
                        break;
                    case LensType.FTheta:
                        // Below one machine epsilon the magnitude counts as zero, and the guess
                        // starts at the origin.
                        if (normAngle <= 2.220446049250313e-16)
                        {
                            deviant = BiVector3D.Zero;
                        }
                        else
                        {
                            // The first guess inverts only the fundamental projection, and the
                            // loop below then removes the distortion terms.
                            deviant = Math.Tan(normAngle / m_angularMag) * preRot2;
                        }
                        break;
                    default:
                        throw new InvalidOperationException("The lens type is undefined.");

                }

                // The square root of machine epsilon, about 1.49e-8, serves both as the relative
                // finite-difference step and as the relative stop size.
                double tolerance = Math.Sqrt(2.220446049250313e-16);
                // The stop threshold is fixed from the first guess, so a guess of magnitude 0.5
                // stops once a correction falls below about 7.5e-9.
                double safeGuard = tolerance * deviant.Magnitude;
                // Newton iteration runs for at most 25 steps. If it does not converge, the last
                // estimate is returned as is.
                for (int i = 0; i < 25; i++)
                {
                    // The inverse Jacobian is rebuilt at each estimate, so every step costs four
                    // extra ExitAngle calls.
                    double[,] mtrx = this.m_calcMatrix(deviant, tolerance);
                    BiVector3D dtrn = imageAngle - ExitAngle(deviant);
                    // Only X and Y are corrected. The Z component of the estimate never changes
                    // here.
                    BiVector3D ddev = new BiVector3D(
                        (mtrx[0, 0] * dtrn.X) + (mtrx[0, 1] * dtrn.Y),
                        (mtrx[1, 0] * dtrn.X) + (mtrx[1, 1] * dtrn.Y),
                        0.0);
                    deviant += ddev;
                    if (ddev.Magnitude < safeGuard) break;
                }
                return deviant;
            }
        }


        /// <summary>
        /// Calculates the inverse of the jacobian matrix of the exit angle.
        /// </summary>
        /// <param name="objectAngle">The direction to create the matrix around.</param>
        /// <returns>The inverse of the jacobian matrix.</returns>
        private double[,] m_calcMatrix(BiVector3D objectAngle, double fracDelta)
        {

            // The step scales with the angle magnitude, so the difference stays relative to the
            // point.
            double delta = objectAngle.Magnitude * fracDelta;
            BiVector3D d1 = new BiVector3D(delta, 0.0, 0.0);
            BiVector3D d2 = new BiVector3D(0.0, delta, 0.0);


            BiVector3D dv1 = ExitAngle(objectAngle + d1) - ExitAngle(objectAngle - d1);
            BiVector3D dv2 = ExitAngle(objectAngle + d2) - ExitAngle(objectAngle - d2);
            BiVector3D dd1, dd2;
            // Central differences over plus and minus delta give the partial derivatives, with
            // error of order delta squared.
            double factor = 1.0 / (2.0 * delta);
            dd1 = factor * dv1;
            dd2 = factor * dv2;

            double[,] s1;
            // The columns hold the derivatives with respect to X and Y respectively.
            s1 = new double[,] { { dd1.X, dd2.X },
                { dd1.Y, dd2.Y } };


            double det;
            det = s1[0, 0] * s1[1, 1] - s1[0, 1] * s1[1, 0];
            if (Math.Abs(det) > double.MinValue )
            {
                double det2 = 1 / det;
                // The inverse of a 2x2 matrix is its adjugate divided by the determinant.
                return new double[,]{
                    { s1[1,1] * det2, -s1[0,1] * det2 },
                    { -s1[1,0] * det2, s1[0,0] * det2 } };

            }
            else
            {
                // A NaN matrix makes the Newton correction NaN, which then carries into the
                // returned angle.
                return new double[,] { { double.NaN, double.NaN }, { double.NaN, double.NaN } };
            }
        }
        #endregion

        #region Equality Implementation
        /// <summary>
        /// Determines if the <see cref="OpticLens"/> and a specified
        /// <see cref="System.Object"/> are equal.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> specified
        /// for comparison with the <see cref="OpticLens"/>
        /// </param>
        /// <returns>True if the <see cref="OpticLens"/> and the
        /// specified <see cref="System.Object"/> are equal.</returns>
        public override bool Equals(object obj)
        {
            OpticLens v = obj as OpticLens;
            if (v == null) return false;

            if (!this.m_zdecenter.Equals(v.m_zdecenter))
            {
                return false;
            }
            // Arrays of different length never compare equal, even when the extra entries are
            // zero.
            if (this.m_distortion.Length != v.m_distortion.Length)
            {
                return false;
            }
            for (int i = 0; i < m_distortion.Length; i++)
            {
                if (this.m_distortion[i] != v.LensDistortion[i])
                {
                    return false;
                }
            }
            // The type is compared after the arrays.
            if (this.m_type != v.m_type)
            {
                return false;
            }
            if (this.m_angularMag != v.m_angularMag)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns a hash value for the <see cref="OpticLens"/>.
        /// </summary>
        /// <returns>The hash value for the <see cref="OpticLens"/>.</returns>
        public override int GetHashCode()
        {
            return unchecked(this.m_angularMag.GetHashCode() + this.m_zdecenter.GetHashCode() + this.m_distortion.Aggregate(17, (h, d) => h * 31 + d.GetHashCode()) + this.m_type.GetHashCode());
        }
        #endregion
    }
}
