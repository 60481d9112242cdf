/*
 * An exception carrying an integer ID and its own Message; that property hides Exception.Message,
 * so code reading it through an Exception reference sees the default text instead.
 */
using System;

namespace ObveDex.Mobile.Common
{
	public class BaseException : Exception
	{
		protected int m_ID;

		public int ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		protected string m_Message = string.Empty;

		public string Message
		{
			get { return m_Message; }
			set { m_Message = value; }
		}

		public BaseException(int id)
		{
			m_ID = id;
		}

		public BaseException(int id, string message)
		{
			m_ID = id;
			m_Message = message;
		}

		public BaseException(string message)
		{
			m_Message = message;
		}
	}
}
