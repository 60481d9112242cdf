/*
 * A drawing pen that carries a color, a line style, a width and a 32-bit dash pattern, and steps
 * through that pattern one pixel at a time. Callers set LinePattern, which rewinds the position.
 * They then call GetLinePatternPixel once per pixel along a line to decide whether to plot it, and
 * call ResetLinePatternPt to restart the dash at a new line.
 */
using System;
using System.Drawing;

namespace ObveDex.Mobile.Cad
{
	class CadPen
	{
		private Color m_Color;
		private CadEntity.LineStyle m_LineStyle;
		private int m_LineWidth;
		private UInt32 m_LinePattern;
		/// <summary>
		/// Index of the next pattern bit to test, kept in 0..31 by GetLinePatternPixel.
		/// </summary>
		private int m_LinePatternPt;

        public Color Color
        {
            get
            {
                return this.m_Color;
            }
            set
            {
				this.m_Color = value;
            }
        }

        public CadEntity.LineStyle LineStyle
        {
            get
            {
                return this.m_LineStyle;
            }
            set
            {
				this.m_LineStyle = value;
            }
        }

        public int LineWidth
        {
            get
            {
                return this.m_LineWidth;
            }
            set
            {
				this.m_LineWidth = value;
            }
        }

        public UInt32 LinePattern
        {
            get
            {
                return this.m_LinePattern;
            }
            set
            {
				this.m_LinePattern = value;
				// Rewinds to bit 0 so that a new pattern always starts from its first pixel rather
				// than mid-dash.
				this.m_LinePatternPt = 0;
            }
        }
		/// <summary>
		/// One-bit masks: entry i has only bit i set, so indexing by the position picks out that
		/// bit of the pattern.
		/// </summary>
		private UInt32[] maskPattern =
								{
									0x1,		//00000000000000000000000000000001
									0x2,		//00000000000000000000000000000010
									0x4,		//00000000000000000000000000000100
									0x8,		//00000000000000000000000000001000
									0x10,		//00000000000000000000000000010000
									0x20,		//00000000000000000000000000100000
									0x40,		//00000000000000000000000001000000
									0x80,		//00000000000000000000000010000000
									0x100,		//00000000000000000000000100000000
									0x200,		//00000000000000000000001000000000
									0x400,		//00000000000000000000010000000000
									0x800,		//00000000000000000000100000000000
									0x1000,		//00000000000000000001000000000000
									0x2000,		//00000000000000000010000000000000
									0x4000,		//00000000000000000100000000000000
									0x8000,		//00000000000000001000000000000000
									0x10000,	//00000000000000010000000000000000
									0x20000,	//00000000000000100000000000000000
									0x40000,	//00000000000001000000000000000000
									0x80000,	//00000000000010000000000000000000
									0x100000,	//00000000000100000000000000000000
									0x200000,	//00000000001000000000000000000000
									0x400000,	//00000000010000000000000000000000
									0x800000,	//00000000100000000000000000000000
									0x1000000,	//00000001000000000000000000000000
									0x2000000,	//00000010000000000000000000000000
									0x4000000,	//00000100000000000000000000000000
									0x8000000,	//00001000000000000000000000000000
									0x10000000,	//00010000000000000000000000000000
									0x20000000,	//00100000000000000000000000000000
									0x40000000,	//01000000000000000000000000000000
									0x80000000,	//10000000000000000000000000000000
		};
		public CadPen()
		{
			// All 32 bits set gives a solid line, so every pixel is drawn.
			m_LinePattern = 0xffffffff;
			m_Color = Color.Black;
			m_LinePatternPt = 0;
		}
		/// <summary>
		/// Tests the current bit, then advances, wrapping from 31 back to 0 so the pattern repeats
		/// every 32 pixels; bit 0 is used first. Example: with pattern 0xF0F0F0F0 the first four
		/// calls return false, the next four return true, and so on.
		/// </summary>
		internal bool GetLinePatternPixel()
		{
			int visible;
			if((maskPattern[m_LinePatternPt] & m_LinePattern) == 0) {
				visible = 0;
			}else {
				visible = 1;
			}
			if(++m_LinePatternPt == 0x20) {
				m_LinePatternPt = 0;
			}
			return visible > 0;
		}
		internal void ResetLinePatternPt()
		{
			m_LinePatternPt = 0;
		}
	}
}
