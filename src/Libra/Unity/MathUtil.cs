/*
 * Vector and angle helpers in degrees, with angles measured counterclockwise from the positive x
 * axis. VectorAngle yields a signed angle, AngleVector(Vector2, float) adds an offset to it, and
 * AngleVector(float) turns the sum back into a unit vector. AngleVector(float) and NormalizeAngle
 * both first fold their input into the range 0 to 360.
 */
using UnityEngine;

namespace Libra.Unity
{
	public class MathUtil
	{
		/// <summary>
		/// ベクトルを回転させます
		/// </summary>
		/// <param name="v">回転前ベクトル</param>
		/// <param name="angleH">回転角度</param>
		/// <param name="angleV">回転角度</param>
		/// <returns>回転後ベクトル</returns>
		public static Vector3 AngleVector3(Vector3 v, int angleH, int angleV)
		{
			// Translation is zero and MultiplyVector ignores translation anyway, so only the
			// rotation is applied: angleV about x and angleH about y.
			UnityEngine.Matrix4x4 m4 = UnityEngine.Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(angleV, angleH, 0), Vector3.one);
			return m4.MultiplyVector(v);
		}

		/// <summary>
		/// ベクトルから角度を求めます
		/// </summary>
		public static float VectorAngle(Vector2 from)
		{
			return VectorAngle(from, Vector2.right);
		}

		/// <summary>
		/// ベクトルから角度を求めます
		/// </summary>
		public static float VectorAngle(Vector2 from, Vector2 to)
		{
			float angle;
			Vector3 cross = Vector3.Cross(from, to);
			angle = Vector2.Angle(from, to);
			// Vector2.Angle is unsigned (0 to 180), so the cross product's z supplies the sign.
			// With to = right, from (0, 1) gives z = -1 and returns 90, while from (0, -1) gives z
			// = 1 and returns -90.
			return cross.z >= 0 ? -angle : angle;
		}

		/// <summary>
		/// 任意のベクトルから角度分回転したベクトルを求めます
		/// </summary>
		public static Vector2 AngleVector(Vector2 v, float angle)
		{
			return AngleVector(VectorAngle(v) + angle);
		}

		/// <summary>
		/// ベクトルから指定角度分の長さ1ベクトルを返します
		/// </summary>
		public static Vector2 AngleVector(float angle)
		{
			// C# % keeps the dividend's sign, so adding 360 is needed: -30 gives (-30 + 360) % 360
			// = 330.
			angle = (angle % 360 + 360) % 360;
			if (angle == 0)
			{
				//右方向に向いている場合は簡単に求められます
				return new Vector2(1, 0);
			}
			if (angle == 90)
			{
				//上方向に向いている場合は簡単に求められます
				return new Vector2(0, 1);
			}
			if (angle == 180)
			{
				//左方向に向いている場合は簡単に求められます
				return new Vector2(-1, 0);
			}
			if (angle == 270)
			{
				//下方向に向いている場合は簡単に求められます
				return new Vector2(0, -1);
			}
			//ベクトルのX軸の正負は90度と270度を境に異なります。
			int flag = (90 < angle && angle < 270) ? -1 : 1;
			// For 135, flag is -1 and tan is -1, so y is 1 and v is (-1, 1), which normalizes to
			// about (-0.707, 0.707). Tan alone cannot tell which half-plane the angle is in, and
			// flag restores that.
			float y = flag * Mathf.Tan((angle * Mathf.PI) / 180);
			Vector2 v = new Vector2(flag, y);

			//正規化して長さを1にします
			return v.normalized;
		}

		/// <summary>
		/// 角度を正規化する
		/// </summary>
		public static float NormalizeAngle(float angle)
		{
			angle = (angle % 360 + 360) % 360;
			// The result lies in [-180, 180): 180 becomes -180, and 270 becomes -90.
			return (180 <= angle) ? angle - 360 : angle;
		}

		public static bool IsOdd(int num)
		{
			// Testing against zero rather than 1 also handles negatives, since -3 % 2 is -1.
			return num % 2 != 0;
		}
	}
}
