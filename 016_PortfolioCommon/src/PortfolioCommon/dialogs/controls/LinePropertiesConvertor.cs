/*
 * LineProperties describes a line by visibility, colour, style and width. LinePropertiesConverter
 * lets property grids and designers edit it. It shows the four properties in a fixed order and
 * rebuilds an instance from edited sub-values. It also parses and writes a text form such as
 * "Visible; Black; Solid; 1" using the culture's list separator, and yields an InstanceDescriptor
 * for the four-argument constructor. The text token order, CreateInstance's keys and that
 * constructor's parameters must stay in step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Globalization;

namespace PortfolioCommon.dialogs.controls
{
	[TypeConverter(typeof(LinePropertiesConverter))]
	[Serializable()]
	public class LineProperties
	{
		/// <summary>
		/// The numbers match System.Drawing.Drawing2D.DashStyle, which lets LineStyle2DashStyle
		/// cast directly.
		/// </summary>
		public enum LineStyle { Solid = 0, Dash = 1, Dot = 2, DashDot = 3, DashDotDot = 4 }

		private bool _visible;
		private Color _color;
		private LineStyle _style;
		private int _width;

		/// <summary>
		/// Defaults to visible, black, solid and width 1.
		/// </summary>
		public LineProperties() : this(Color.Black) { }

		public LineProperties(Color color)
		{
			_color = color;
			_visible = true;
			_style = LineStyle.Solid;
			_width = 1;
		}

		public LineProperties(Color color, bool visible, LineStyle style, int width)
		{
			_color = color;
			_visible = visible;
			_style = style;
			_width = width;
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		[DisplayName("Line Style")]
		public LineStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}

		public static DashStyle LineStyle2DashStyle(LineStyle ls)
		{
			return (DashStyle)ls;
		}

		/// <summary>
		/// Hidden from the grid because it is derived from Style.
		/// </summary>
		[Browsable(false)]
		public DashStyle DashStyle
		{
			get { return LineStyle2DashStyle(_style); }
		}

		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}
	}

	public class LinePropertiesConverter : TypeConverter
	{
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Sorting by explicit names fixes the grid order instead of alphabetical order.
			return TypeDescriptor.GetProperties(typeof(LineProperties), attributes).Sort(new string[] { "Visible", "Color", "Style", "Width" });
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Each key must hold a value of the exact type, because the unboxing casts throw on a
		/// missing or differently typed value.
		/// </summary>
		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			if (propertyValues == null)
			{
				throw new ArgumentNullException("propertyValues");
			}

			object visible = propertyValues["Visible"];
			object color = propertyValues["Color"];
			object style = propertyValues["Style"];
			object width = propertyValues["Width"];
			return new LineProperties((Color)color, (bool)visible, (LineProperties.LineStyle)style, (int)width);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// InstanceDescriptor support lets designers write the value as a constructor call.
			return destinationType == typeof(InstanceDescriptor) || base.
			CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;

			if (s == null)
			{
				return base.ConvertFrom(context, culture, value);
			}
			s = s.Trim();

			if (s.Length == 0)
			{
				// Blank text yields null rather than a default instance.
				return null;
			}
			if (culture == null)
			{
				culture = CultureInfo.CurrentCulture;
			}
			char sep = culture.TextInfo.ListSeparator[0];
			string[] tokens = s.Split(new Char[] { sep });
			// The colour's own text may contain the separator, so every middle token is joined
			// back. With ',' the input "Visible,255, 0, 0,Solid,1" gives six tokens, and the
			// colour becomes "255, 0, 0".
			if (tokens.Length > 4)
			{
				// A custom colour's text may hold separators itself, so the colour takes every middle token.
				tokens = new string[] { tokens[0], string.Join(sep.ToString(), tokens, 1, tokens.Length - 3), tokens[tokens.Length - 2], tokens[tokens.Length - 1] };
			}

			if (tokens.Length != 4)
			{
				throw new ArgumentException("TextParseFailedFormat LineProper");
			}
			var color_conv = TypeDescriptor.GetConverter(typeof(Color));
			var line_s_c = TypeDescriptor.GetConverter(typeof(LineProperties.LineStyle));
			var int_conv = TypeDescriptor.GetConverter(typeof(int));
			// Only the exact word "Visible" means visible, so "Hiden" or any other word reads as
			// hidden.
			bool visible = tokens[0] == "Visible" ? true : false;
			Color color = (Color)color_conv.ConvertFromString(context, culture, tokens[1]);
			LineProperties.LineStyle line_style = (LineProperties.LineStyle)line_s_c.ConvertFromString(context, culture, tokens[2]);
			int line_width = (int)int_conv.ConvertFromString(context, culture, tokens[3]);
			return new LineProperties(color, visible, line_style, line_width);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}

			if (value is LineProperties)
			{
				if (destinationType == typeof(string))
				{
					LineProperties LP = (LineProperties)value;
					if (culture == null)
					{
						culture = CultureInfo.CurrentCulture;
					}
					// The separator is followed by a space, e.g. "Visible; Black; Solid; 1" where
					// the separator is ';'.
					String separator = culture.TextInfo.ListSeparator + " ";
					var color_conv = TypeDescriptor.GetConverter(typeof(Color));
					var line_s_c = TypeDescriptor.GetConverter(typeof(LineProperties.LineStyle));
					var int_conv = TypeDescriptor.GetConverter(typeof(int));

					string[] values = new string[4];
					values[0] = LP.Visible ? "Visible" : "Hiden";
					values[1] = color_conv.ConvertToString(context, culture, LP.Color);
					values[2] = line_s_c.ConvertToString(context, culture, LP.Style);
					values[3] = int_conv.ConvertToString(context, culture, LP.Width);

					return string.Join(separator, values);
				}
				if (destinationType == typeof(InstanceDescriptor))
				{
					LineProperties LP = (LineProperties)value;
					// The argument order below must match this constructor's parameter list.
					ConstructorInfo ctor = typeof(LineProperties).GetConstructor(new Type[] { typeof(Color), typeof(bool), typeof(LineProperties.LineStyle), typeof(int) });
					if (ctor != null)
					{
						return new InstanceDescriptor(ctor, new object[] { LP.Color, LP.Visible, LP.Style, LP.Width });
					}
				}
			}
			// Other destination types and values that are not LineProperties go to the base
			// converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

}
