using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Helpers for properties kept in a StateBag and for styles created on first use.
	/// A GetProp returns the default when the bag is null or holds no value of the type under the
	/// key; a SetProp leaves the bag alone when the value is the default and nothing was stored.
	/// </summary>
	public sealed class StyleHelper
	{
		private StyleHelper()
		{
		}

		#region Styles

		/// <summary>
		/// Returns style, or a new one (tracking view state when isTracking) when it is null.
		/// </summary>
		public static Style GetProp(Style style, bool isTracking)
		{
			if (style == null)
				style = new Style(isTracking);
			return style;
		}

		/// <summary>
		/// Makes target a copy of value (a null value clears target).
		/// </summary>
		public static void SetProp(Style target, Style value)
		{
			if (target == null || target == value)
				return;
			target.Reset();
			if (value != null)
				target.CopyFrom(value);
		}

		/// <summary>
		/// Starts view-state tracking of style (null is ignored).
		/// </summary>
		public static void TrackState(Style style)
		{
			if (style != null)
				((IStateManager)style).TrackViewState();
		}

		/// <summary>
		/// Starts tracking and marks every stored value of style dirty, so all of it is saved
		/// (null is ignored).
		/// </summary>
		public static void DirtyState(Style style)
		{
			if (style == null)
				return;
			((IStateManager)style).TrackViewState();
			style.Bag.SetDirty(true);
		}

		/// <summary>
		/// Lays the values set in src over target. The size (Width, Height) is replaced by src's
		/// when replaceSize is true, else only filled where target has none.
		/// </summary>
		public static void MergeWith(Style target, Style src, bool replaceSize)
		{
			if (target == null || src == null || target == src)
				return;
			Unit width = target.Width;
			Unit height = target.Height;
			target.CopyFrom(src);
			if (!replaceSize)
			{
				if (!width.IsEmpty)
					target.Width = width;
				if (!height.IsEmpty)
					target.Height = height;
			}
		}

		/// <summary>
		/// Takes Width and Height from src where src sets them: replacing target's when replace is
		/// true, else only where target has none.
		/// </summary>
		public static void MergeSize(Style target, Style src, bool replace)
		{
			if (target == null || src == null)
				return;
			if (!src.Width.IsEmpty && (replace || target.Width.IsEmpty))
				target.Width = src.Width;
			if (!src.Height.IsEmpty && (replace || target.Height.IsEmpty))
				target.Height = src.Height;
		}

		/// <summary>
		/// Clears every font property of style.
		/// </summary>
		public static void ResetFont(Style style)
		{
			if (style == null)
				return;
			FontInfo font = style.Font;
			font.Names = new string[0];
			font.Size = FontUnit.Empty;
			font.Bold = false;
			font.Italic = false;
			font.Underline = false;
			font.Overline = false;
			font.Strikeout = false;
			font.ClearDefaults();
		}

		/// <summary>
		/// s, or "" for null.
		/// </summary>
		public static string String0(string s)
		{
			return s == null ? String.Empty : s;
		}

		#endregion

		#region StateBag properties

		private static void Set(StateBag bag, string key, object value, bool isDefault)
		{
			if (bag == null)
				return;
			if (isDefault && bag[key] == null)
				return;
			if (value == null)
				bag.Remove(key);
			else
				bag[key] = value;
		}

		/// <summary>The string under key, or def.</summary>
		public static string GetProp(StateBag bag, string key, string def)
		{
			string o = bag == null ? null : bag[key] as string;
			return o == null ? def : o;
		}

		/// <summary>Stores value under key.</summary>
		public static void SetProp(StateBag bag, string key, string value, string def)
		{
			Set(bag, key, value, value == def);
		}

		/// <summary>The int under key, or def.</summary>
		public static int GetProp(StateBag bag, string key, int def)
		{
			object o = bag == null ? null : bag[key];
			return o is int ? (int)o : def;
		}

		/// <summary>Stores value under key.</summary>
		public static void SetProp(StateBag bag, string key, int value, int def)
		{
			Set(bag, key, value, value == def);
		}

		/// <summary>The bool under key, or def.</summary>
		public static bool GetProp(StateBag bag, string key, bool def)
		{
			object o = bag == null ? null : bag[key];
			return o is bool ? (bool)o : def;
		}

		/// <summary>Stores value under key.</summary>
		public static void SetProp(StateBag bag, string key, bool value, bool def)
		{
			Set(bag, key, value, value == def);
		}

		/// <summary>The colour under key, or def.</summary>
		public static Color GetProp(StateBag bag, string key, Color def)
		{
			object o = bag == null ? null : bag[key];
			return o is Color ? (Color)o : def;
		}

		/// <summary>Stores value under key.</summary>
		public static void SetProp(StateBag bag, string key, Color value, Color def)
		{
			Set(bag, key, value, value == def);
		}

		/// <summary>The unit under key, or def.</summary>
		public static Unit GetProp(StateBag bag, string key, Unit def)
		{
			object o = bag == null ? null : bag[key];
			return o is Unit ? (Unit)o : def;
		}

		/// <summary>Stores value under key.</summary>
		public static void SetProp(StateBag bag, string key, Unit value, Unit def)
		{
			Set(bag, key, value, value == def);
		}

		/// <summary>The image alignment under key, or def.</summary>
		public static ImageAlign GetProp(StateBag bag, string key, ImageAlign def)
		{
			object o = bag == null ? null : bag[key];
			return o is ImageAlign ? (ImageAlign)o : def;
		}

		/// <summary>Stores value under key.</summary>
		public static void SetProp(StateBag bag, string key, ImageAlign value, ImageAlign def)
		{
			Set(bag, key, value, value == def);
		}

		/// <summary>The value under key, or def.</summary>
		public static object GetProp(StateBag bag, string key, object def)
		{
			object o = bag == null ? null : bag[key];
			return o == null ? def : o;
		}

		/// <summary>Stores value under key.</summary>
		public static void SetProp(StateBag bag, string key, object value, object def)
		{
			Set(bag, key, value, Object.Equals(value, def));
		}

		#endregion
	}
}
