// Stand-in for the Unity engine: Quaternion, a rotation (Euler angles applied Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A rotation; == compares with Unity's tolerance.
	/// </summary>
	[Serializable]
	public struct Quaternion
	{
		/// <summary>
		/// X component.
		/// </summary>
		public float x;

		/// <summary>
		/// Y component.
		/// </summary>
		public float y;

		/// <summary>
		/// Z component.
		/// </summary>
		public float z;

		/// <summary>
		/// W component.
		/// </summary>
		public float w;

		private const double DegToRad = Math.PI / 180.0;

		/// <summary>
		/// Creates a quaternion from its components.
		/// </summary>
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// No rotation.
		/// </summary>
		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		/// <summary>
		/// The rotation as Euler angles in degrees, each in [0, 360).
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double length = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
				if (length < 1e-12)
				{
					return Vector3.zero;
				}
				qx /= length;
				qy /= length;
				qz /= length;
				qw /= length;

				// Rotation matrix elements m[row][column] that the ZXY order needs.
				double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
				double m02 = 2.0 * (qx * qz + qw * qy);
				double m10 = 2.0 * (qx * qy + qw * qz);
				double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				double m12 = 2.0 * (qy * qz - qw * qx);
				double m20 = 2.0 * (qx * qz - qw * qy);
				double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);

				// m12 = -sin(X) and |cos(X)| is the length of (m10, m11).
				double cosX = Math.Sqrt(m10 * m10 + m11 * m11);
				double angleX = Math.Atan2(-m12, cosX);
				double angleY;
				double angleZ;
				if (cosX > 1e-5)
				{
					angleY = Math.Atan2(m02, m22);
					angleZ = Math.Atan2(m10, m11);
				}
				else
				{
					// Looking straight up or down: Y and Z turn about the same axis, so Z is 0.
					angleY = Math.Atan2(-m20, m00);
					angleZ = 0.0;
				}
				return new Vector3(WrapDegrees(angleX / DegToRad), WrapDegrees(angleY / DegToRad), WrapDegrees(angleZ / DegToRad));
			}
		}

		/// <summary>
		/// Rotation by z degrees about Z, then x about X, then y about Y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * DegToRad * 0.5, hy = y * DegToRad * 0.5, hz = z * DegToRad * 0.5;
			double cx = Math.Cos(hx), sx = Math.Sin(hx);
			double cy = Math.Cos(hy), sy = Math.Sin(hy);
			double cz = Math.Cos(hz), sz = Math.Sin(hz);
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		/// <summary>
		/// Rotation from Euler angles in degrees (see Euler(x, y, z)).
		/// </summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>
		/// Rotation whose forward (Z) axis points along forward, with Y up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>
		/// Rotation whose forward (Z) axis points along forward and whose up (Y) axis leans toward upwards.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			double fx = forward.x, fy = forward.y, fz = forward.z;
			double fLength = Math.Sqrt(fx * fx + fy * fy + fz * fz);
			if (fLength < 1e-6)
			{
				return identity;
			}
			fx /= fLength;
			fy /= fLength;
			fz /= fLength;

			// right = upwards x forward
			double rx = upwards.y * fz - upwards.z * fy;
			double ry = upwards.z * fx - upwards.x * fz;
			double rz = upwards.x * fy - upwards.y * fx;
			double rLength = Math.Sqrt(rx * rx + ry * ry + rz * rz);
			if (rLength < 1e-6)
			{
				// Forward lies along upwards: take the shortest turn from Z to forward.
				return FromForward(fx, fy, fz);
			}
			rx /= rLength;
			ry /= rLength;
			rz /= rLength;

			// up = forward x right
			double ux = fy * rz - fz * ry;
			double uy = fz * rx - fx * rz;
			double uz = fx * ry - fy * rx;

			// Columns of the matrix are right, up, forward.
			double m00 = rx, m01 = ux, m02 = fx;
			double m10 = ry, m11 = uy, m12 = fy;
			double m20 = rz, m21 = uz, m22 = fz;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw, s;
			if (trace > 0.0)
			{
				s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
		}

		/// <summary>
		/// The opposite rotation.
		/// </summary>
		public static Quaternion Inverse(Quaternion rotation)
		{
			float lengthSquared = rotation.x * rotation.x + rotation.y * rotation.y + rotation.z * rotation.z + rotation.w * rotation.w;
			if (lengthSquared <= 0f)
			{
				return rotation;
			}
			return new Quaternion(-rotation.x / lengthSquared, -rotation.y / lengthSquared, -rotation.z / lengthSquared, rotation.w / lengthSquared);
		}

		/// <summary>
		/// Angle in degrees between two rotations.
		/// </summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
			if (dot > 1f - 1e-6f)
			{
				return 0f;
			}
			return (float)(Math.Acos(dot) * 2.0 / DegToRad);
		}

		/// <summary>
		/// Rotation lhs applied after rhs.
		/// </summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		/// <summary>
		/// Rotates a vector.
		/// </summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			double qx = rotation.x, qy = rotation.y, qz = rotation.z, qw = rotation.w;
			double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
			double m01 = 2.0 * (qx * qy - qw * qz);
			double m02 = 2.0 * (qx * qz + qw * qy);
			double m10 = 2.0 * (qx * qy + qw * qz);
			double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
			double m12 = 2.0 * (qy * qz - qw * qx);
			double m20 = 2.0 * (qx * qz - qw * qy);
			double m21 = 2.0 * (qy * qz + qw * qx);
			double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);
			return new Vector3(
				(float)(m00 * point.x + m01 * point.y + m02 * point.z),
				(float)(m10 * point.x + m11 * point.y + m12 * point.z),
				(float)(m20 * point.x + m21 * point.y + m22 * point.z));
		}

		/// <summary>
		/// True when the rotations are nearly the same (dot above 1 - 1e-6, as Unity).
		/// </summary>
		public static bool operator ==(Quaternion lhs, Quaternion rhs)
		{
			return Dot(lhs, rhs) > 1f - 1e-6f;
		}

		/// <summary>
		/// Negation of ==.
		/// </summary>
		public static bool operator !=(Quaternion lhs, Quaternion rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// Exact equality of the components.
		/// </summary>
		public override bool Equals(object other)
		{
			if (!(other is Quaternion))
			{
				return false;
			}
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		/// <summary>
		/// Hash of the components.
		/// </summary>
		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z, w);
		}

		/// <summary>
		/// "(x, y, z, w)" with one decimal.
		/// </summary>
		public override string ToString()
		{
			return string.Format("({0}, {1}, {2}, {3})", x.ToString("F1", CultureInfo.InvariantCulture), y.ToString("F1", CultureInfo.InvariantCulture), z.ToString("F1", CultureInfo.InvariantCulture), w.ToString("F1", CultureInfo.InvariantCulture));
		}

		private static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// Shortest rotation taking (0, 0, 1) to the unit vector (fx, fy, fz).
		private static Quaternion FromForward(double fx, double fy, double fz)
		{
			// Half-way quaternion: w = 1 + dot, xyz = (0, 0, 1) x f.
			double qx = -fy, qy = fx, qz = 0.0, qw = 1.0 + fz;
			double length = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			if (length < 1e-6)
			{
				// f is (0, 0, -1): half a turn about Y.
				return new Quaternion(0f, 1f, 0f, 0f);
			}
			return new Quaternion((float)(qx / length), (float)(qy / length), (float)(qz / length), (float)(qw / length));
		}

		// Degrees into [0, 360), without -0.
		private static float WrapDegrees(double degrees)
		{
			degrees %= 360.0;
			if (degrees < 0.0)
			{
				degrees += 360.0;
			}
			float result = (float)degrees;
			if (result >= 360f || result == 0f)
			{
				result = 0f;
			}
			return result;
		}
	}
}
