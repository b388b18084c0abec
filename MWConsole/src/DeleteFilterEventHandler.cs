using System;
namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Represents the method that will handle a Delete Filter event.
	/// </summary>
	public delegate void DeleteFilterEventHandler(
		object sender,
		EventArgs e, string columnName);
}
