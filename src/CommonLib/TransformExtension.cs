// Several screens call these extensions without a `using CommonLib;` of their own (Layout_Select,
// Layout_Home, BattleManager ...); this makes the namespace visible to every file of the game.
global using CommonLib;

using UnityEngine;

namespace CommonLib
{
	/// <summary>
	/// Shortcuts for setting one part of a transform's local position, rotation or scale.
	/// </summary>
	public static class TransformExtension
	{
		/// <summary>
		/// Both overloads replace the whole local position; the methods below change one axis and
		/// keep the rest.
		/// </summary>
		public static void SetLocalPosition(this Transform _transform, Vector3 _pos)
		{
			_transform.localPosition = _pos;
		}

		public static void SetLocalPosition(this Transform _transform, float _x, float _y, float _z)
		{
			_transform.localPosition = new Vector3(_x, _y, _z);
		}

		public static void SetLocalPositionX(this Transform _transform, float _x)
		{
			// localPosition hands back a copy of the struct, so the axis is changed on the copy
			// and the whole vector is written back; setting pos.x alone would not move the
			// transform.
			Vector3 pos = _transform.localPosition;
			pos.x = _x;
			_transform.localPosition = pos;
		}

		public static void SetLocalPositionY(this Transform _transform, float _y)
		{
			Vector3 pos = _transform.localPosition;
			pos.y = _y;
			_transform.localPosition = pos;
		}

		public static void SetLocalPositionZ(this Transform _transform, float _z)
		{
			Vector3 pos = _transform.localPosition;
			pos.z = _z;
			_transform.localPosition = pos;
		}

		/// <summary>
		/// 回転（オイラー角）を設定する
		/// </summary>
		public static void SetLocalRotation(this Transform _transform, float _x, float _y, float _z)
		{
			_transform.localEulerAngles = new Vector3(_x, _y, _z);
		}

		public static void SetLocalRotationY(this Transform _transform, float _y)
		{
			// The kept angles are the engine's reading of the current rotation, which can differ
			// in form from what was set: an x of -90 may come back as 270, the same turn.
			Vector3 rot = _transform.localEulerAngles;
			rot.y = _y;
			_transform.localEulerAngles = rot;
		}

		public static void SetLocalRotationZ(this Transform _transform, float _z)
		{
			Vector3 rot = _transform.localEulerAngles;
			rot.z = _z;
			_transform.localEulerAngles = rot;
		}

		public static void SetLocalScale(this Transform _transform, Vector3 _scale)
		{
			_transform.localScale = _scale;
		}

		public static void SetLocalScaleX(this Transform _transform, float _x)
		{
			Vector3 scale = _transform.localScale;
			scale.x = _x;
			_transform.localScale = scale;
		}

		public static void SetLocalScaleY(this Transform _transform, float _y)
		{
			Vector3 scale = _transform.localScale;
			scale.y = _y;
			_transform.localScale = scale;
		}

		public static void SetLocalScaleToOne(this Transform _transform)
		{
			_transform.localScale = Vector3.one;
		}

		/// <summary>
		/// A zero scale hides the object; the host's Live and OnScreen checks count a lossyScale.x
		/// of 0 as off screen.
		/// </summary>
		public static void SetLocalScaleToZero(this Transform _transform)
		{
			_transform.localScale = Vector3.zero;
		}

		/// <summary>
		/// ローカル座標を取得する
		/// </summary>
		public static Vector3 LocalPos(this GameObject _obj)
		{
			// Returns a copy: changing it does not move the object.
			return _obj.transform.localPosition;
		}
	}
}
