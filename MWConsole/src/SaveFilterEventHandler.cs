using System;
namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Represents the method that will handle a Save Filter event.
	/// </summary>
	public delegate void SaveFilterEventHandler(
		object sender,
		EventArgs e, string query, string columnName);
}
