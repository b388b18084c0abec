using System;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Holds possible license error codes.
	/// </summary>
	public enum CLicenseErrorCodes
	{
		/// <summary>
		/// The license is formatted correctly.
		/// </summary>
		CorrectFormat, 
		
		/// <summary>
		/// The license is formatted incorrectly.
		/// </summary>
		IncorrectFormat,
		
		/// <summary>
		/// No license is known for the selected action.
		/// </summary>
		NoLicenseInfo
	}
}
