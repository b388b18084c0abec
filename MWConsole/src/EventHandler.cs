using System;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Represents the method that will handle an event without additional
	/// values.
	/// </summary>
	public delegate void EventHandler(
		object sender,
		EventArgs e);
}
