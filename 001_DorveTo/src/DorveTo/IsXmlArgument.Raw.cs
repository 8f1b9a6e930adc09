namespace DorveTo
{
	public partial class IsXmlArgument
	{
		/// <summary>
		/// Add XML text to the fragment as it is, without escaping.
		/// </summary>
		/// <param name="xml">XML text to write</param>
		public void AddRawXml(string xml)
		{
			m_xmlwriter.WriteRaw(xml);
		}
	}
}
