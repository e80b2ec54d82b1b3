using System;
using System.Xml;

namespace Cylatra.DatabaseUI
{
	/// <summary>
	/// A database settings panel as its host dialog uses it.
	/// </summary>
	public interface DBConfig
	{
		/// <summary>
		/// The connection string of what is filled in.
		/// </summary>
		string LinkStr { get; }

		/// <summary>
		/// Saves the settings as an XML element.
		/// </summary>
		XmlElement ToXmlElement();

		/// <summary>
		/// Loads the settings saved by ToXmlElement.
		/// </summary>
		void LoadXmlElement(XmlElement element);

		/// <summary>
		/// Reports the first missing item and returns false; true when the input is complete.
		/// </summary>
		bool ValidateInput();
	}
}
