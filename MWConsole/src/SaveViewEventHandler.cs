using System;
namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Represents the method that will handle a SaveView event.
	/// </summary>
	public delegate void SaveViewEventHandler(
		object sender,
		EventArgs e, CViewDetails view, bool isNew);
}
