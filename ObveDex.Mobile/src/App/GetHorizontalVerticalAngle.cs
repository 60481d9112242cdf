/*
 * Reads the instrument's horizontal angle through the given TSControl while a progress dialog is
 * shown, and accepts a reading only after it settles. On failure it shows an error message and
 * leaves HorizontalAngle empty.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Communications;


namespace ObveDex.Mobile.App
{
	public class GetHorizontalVerticalAngle
	{
		private TSControl m_TSControl = null;
		private Angle m_HorizontalAngle = Angle.DataEmpty;

		public GetHorizontalVerticalAngle(TSControl tsControl)
		{
			m_TSControl = tsControl;
		}

		public Angle HorizontalAngle
		{
			get { return m_HorizontalAngle; }
		}

		public bool GetAngle()
		{
			bool result = false;

			try
			{
				ProgressDialog.Show();

				result = GetData(m_TSControl, ref m_HorizontalAngle);
				if (!result)
				{
					ProgressDialog.Close();

					MesBox.ShowError(Resources.ErrMes_HAData);
				}
			}
			catch (Exception err)
			{
				ProgressDialog.Close();

				MesBox.ShowUnexpected(err);
			}
			finally
			{
				ProgressDialog.Close();
			}

			return result;
		}

		/// <summary>
		/// Takes one reading, then up to 20 more, rounding each to DMS with one digit. It stops
		/// when two consecutive rounded readings match and keeps the later reading unrounded. If no
		/// pair matches, the result stays DataEmpty and false is returned.
		/// </summary>
		private static bool GetData(TSControl tsControl, ref Angle horizontalAngle)
		{
			if (tsControl != null)
			{
				horizontalAngle = Angle.DataEmpty;
				Angle angPrev = tsControl.GetHAngle();
				angPrev = Angle.Round(angPrev, AngleUnit.DMS, 1);

				for (int i = 0; i < 20; i++)
				{
					Angle angCurrent = tsControl.GetHAngle();
					Angle angTemp = angCurrent;
					angCurrent = Angle.Round(angCurrent, AngleUnit.DMS, 1);
					if (angPrev == angCurrent)
					{
						horizontalAngle = angTemp;
						break;
					}
					angPrev = angCurrent;
				}
				return horizontalAngle.HasValue;
			}
			else
			{
				return false;
			}
		}
	}
}
