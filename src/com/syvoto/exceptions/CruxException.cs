/*
 * Base exception that carries an error code plus descriptive fields; the two-argument constructor
 * fills those fields from the configured entry for the code, while the message-only constructor
 * leaves them at their defaults.
 */
using System;

namespace com.syvoto.exceptions
{
	public class CruxException : System.Exception
	{
		/// <summary>
		/// Fields start as empty strings, so getters on a message-only exception return empty text
		/// rather than null.
		/// </summary>
		private String _ErrorNameOrCode = "";
		private String _Description = "";
		private String _ShortDescription = "";
		private String _ProbableCause = "";
		private String _RecommendedAction = "";
			
		public CruxException(String Message) : base(Message)
		{
		
		}
		
		public CruxException(String Message, String ErrorCode) : base(Message)
		{
			this.ErrorNameOrCode = ErrorCode;
			this.Description = Message;
			// Description keeps the caller's message; only the three remaining fields come from
			// the configured entry.
			DTOs.Configuration.ErrorInformation errorInformation = CruxApplicationErrorManager.GetApplicationError(ErrorCode);
			
			this.ShortDescription = errorInformation.ShortDescription;
			this.ProbableCause = errorInformation.ProbableCause;
			this.RecommendedAction = errorInformation.RecommendedAction;
			
		}

		public String ErrorNameOrCode
		{
			get { return _ErrorNameOrCode;  }
			set { _ErrorNameOrCode = value; }
		}

		public String Description
		{
			get { return _Description; }
			set { _Description = value; }
		}

		public String ShortDescription
		{
			get { return _ShortDescription; }
			set { _ShortDescription = value; }
		}

		public String ProbableCause
		{
			get { return _ProbableCause; }
			set { _ProbableCause = value; }
		}

		public String RecommendedAction
		{
			get { return _RecommendedAction; }
			set { _RecommendedAction = value; }
		}

	}
}
