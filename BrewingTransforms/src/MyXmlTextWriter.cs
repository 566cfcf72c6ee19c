/*
 * Extends XmlTextWriter with WriteElementStringFullEnd overloads that always close the element
 * with a full end tag. The int, float and double versions format with the invariant culture, ints
 * with two decimals and floating values with four, then pass the text to the string version.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Brewing.Transforms
{
	public class MyXmlTextWriter : XmlTextWriter	
	{
		public MyXmlTextWriter(TextWriter w) : base(w)
		{
		}
		public MyXmlTextWriter(string file, System.Text.Encoding encoding) : base(file, encoding)
		{
		}
		public MyXmlTextWriter(Stream stream, System.Text.Encoding encoding) : base(stream, encoding)
		{
		}
		/// <summary>
		/// For example, 7 becomes "7.00", and the invariant culture keeps "." as the separator in
		/// every locale.
		/// </summary>
		public void WriteElementStringFullEnd(string nodeName, int nodeValue)
		{
			WriteElementStringFullEnd(nodeName,String.Format(CultureInfo.InvariantCulture,"{0:F2}", nodeValue));
		}
		public void WriteElementStringFullEnd(string nodeName, float nodeValue)
		{
			WriteElementStringFullEnd(nodeName,String.Format(CultureInfo.InvariantCulture,"{0:F4}", nodeValue));
		}
		public void WriteElementStringFullEnd(string nodeName, double nodeValue)
		{
			WriteElementStringFullEnd(nodeName,String.Format(CultureInfo.InvariantCulture,"{0:F4}", nodeValue));
		}
		public void WriteElementStringFullEnd(string localName, string value)
		{
			// For an empty value, indentation is paused so the start and end tags stay together,
			// then the caller's setting is restored. A null value fails this check and takes the
			// else branch.
			if (string.Empty==value) 
			{
				WriteStartElement(localName);	
				Formatting formatting = this.Formatting;
				this.Formatting = Formatting.None;
				WriteString(value);
				WriteFullEndElement();	
				this.Formatting = formatting;
			} 
			else 
			{
				WriteStartElement(localName);
				WriteString(value);
				WriteFullEndElement();	
			}
		}
	}
}
