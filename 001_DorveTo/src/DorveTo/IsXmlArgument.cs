using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;

namespace DorveTo
{
	/// <summary>
	/// Creates an XML fragment useful for authentication, from parameters
	/// </summary>
	public partial class IsXmlArgument
	{
		#region "Constructor"
		///<summary>Create an xml fragment writer backed by a memory stream</summary>
		public IsXmlArgument()
		{
			// The fragment is kept in memory until it is read back with GetStringFragment or
			// GetByteFragment.
			m_memorystream = new System.IO.MemoryStream();
			// Passing false means no byte order mark is written, so the stream holds only the XML
			// text.
			System.Text.Encoding encoding = new System.Text.UTF8Encoding(false);
			m_xmlwriter = new System.Xml.XmlTextWriter(m_memorystream, encoding);
			m_xmlwriter.WriteProcessingInstruction("unreadable-pi-name", "unreadable-pi-text");
		}
		#endregion

		#region "Private variables"
		private System.Xml.XmlTextWriter m_xmlwriter;				// Stores XML data
		private System.IO.MemoryStream m_memorystream;				// Stores XML data
		#endregion

		#region "Methods"
		/// <summary>
		/// Get the Byte fragment
		/// Convert the XML fragment to a byte array.
		/// The array needs to be Base64 encoded before transmission.
		/// </summary>
		public byte[] GetByteFragment()
		{
			// XmlTextWriter buffers its output, so it must be flushed before the stream holds
			// every element written so far.
			m_xmlwriter.Flush();
			System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding(false, false);
			return encoding.GetBytes(GetStringFragment());
		}

		/// <summary>
		/// Get the byte fragment in string format
		/// </summary>
		/// <returns>Byte fragment</returns>
		public string GetStringFragment()
		{
			// Without this flush, elements written since the last flush would be missing from the
			// returned string.
			m_xmlwriter.Flush();

			// Convert the stream content to a string
			string message = System.Text.Encoding.UTF8.GetString(m_memorystream.GetBuffer(), 0, (int)m_memorystream.Length);

			return message;
		}

		/// <summary>
		/// Add a new element with text content to the XML fragment.
		/// </summary>
		/// <param name="tag">Name of element</param>
		/// <param name="innerText">Text content of element</param>
		public void AddElement(string tag, string innerText)
		{
			m_xmlwriter.WriteElementString(tag, innerText);
		}

		/// <summary>
		/// Add a new element to the XML fragment.
		/// </summary>
		/// <param name="tag">Name of element</param>
		public void AddFullElement(string tag)
		{
			m_xmlwriter.WriteStartElement(tag);
		}

		/// <summary>
		/// End a new element to the XML fragment.
		/// </summary>
		public void EndFullElement()
		{
			m_xmlwriter.WriteEndElement();
		}

		/// <summary>
		/// Add a new attribute to the previous XML element.
		/// </summary>
		/// <param name="attribute">Name of attribute</param>
		/// <param name="val">Value of attribute</param>
		public void AddAttribute(string attribute, string val)
		{
			m_xmlwriter.WriteAttributeString(attribute, val);
		}

		/// <summary>
		/// Add a new attribute to the previous XML element.
		/// Nothing is written when val is null.
		/// </summary>
		/// <param name="attribute">Name of attribute</param>
		/// <param name="val">Value of attribute</param>
		public void AddAttribute(string attribute, object val)
		{
			if (val != null)
			{
				m_xmlwriter.WriteAttributeString(attribute, val.ToString());
			}
		}

		/// <summary>
		/// Open a new element in the XML fragment.
		/// </summary>
		public void WriteStartElement(string tag)
		{
			m_xmlwriter.WriteStartElement(tag);
		}

		/// <summary>
		/// Close the element opened last.
		/// </summary>
		public void WriteEndElement()
		{
			m_xmlwriter.WriteEndElement();
		}

		/// <summary>
		/// Add a new element with the value's text as content.
		/// </summary>
		public void AppendTag(string tag, object val)
		{
			m_xmlwriter.WriteElementString(tag, Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Close the element opened last.
		/// </summary>
		public void EndTag()
		{
			m_xmlwriter.WriteEndElement();
		}

		/// <summary>
		/// The XML fragment written so far.
		/// </summary>
		public override string ToString()
		{
			return GetStringFragment();
		}


		#endregion

		#region "Shared Methods"

		/// <summary>
		/// Add a series of attributes by loading them from an XML fragment
		/// </summary>
		/// <param name="fragment">Fragment to load</param>
		/// <returns>Hashtable containing all the attributes found</returns>
		static public Hashtable Load(string fragment)
		{
			// Any load or parse failure falls through to an empty Hashtable, so callers never
			// receive null.
			try
			{
				// Create an XML document from the fragment
				XmlDocument xmlLicense = new XmlDocument();
				// A null resolver stops the document from fetching external DTDs or entities while
				// it loads.
				xmlLicense.XmlResolver = null;
				xmlLicense.LoadXml(fragment);

				// Get all the children of the root node
				XmlNode node = xmlLicense.DocumentElement;

				// Attribute names act as keys, so a name that appears twice along the path makes
				// Add throw.
				Hashtable result = new Hashtable();

				// Rattle down the tree adding the node name/value pair to the hash table
				while (node != null)
				{
					// A failure on one node is swallowed here, so that node's remaining attributes
					// are skipped but the walk goes on.
					try
					{
						if (node.Attributes != null)
						{
							// Each XML element can have a collection of attributes
							IEnumerator enumerator = node.Attributes.GetEnumerator();
							try
							{
								while (enumerator.MoveNext())
								{
									XmlAttribute attribute = (XmlAttribute)enumerator.Current;
									// Names must be unique across the whole path, because
									// Hashtable.Add throws on a duplicate key.
									result.Add(attribute.Name, attribute.Value);
								}
							}
							finally
							{
								if (enumerator is System.IDisposable)
									(enumerator as System.IDisposable).Dispose();
							}
						}
					}
					catch
					{
					}

					// Move down the tree
					node = node.FirstChild;
				}

				// Return the hash table with the attributes
				return result;
			}
			catch
			{
			}

			// Something bad has happened, return an empty hashtable
			return new Hashtable();
		}
		#endregion

		#region "Private methods"

		/// <summary>
		/// Create XML document with declaration and root element
		/// </summary>
		/// <returns>Doc with root element</returns>
		private static XmlDocument ToXMLWriter()
		{
			XmlDocument writer = new XmlDocument();

			// Create the XML declaration.
			XmlDeclaration declaration = writer.CreateXmlDeclaration("1.0", "utf-8", null);
			writer.PrependChild(declaration);

			// Create the root element.
			XmlElement element = writer.CreateElement("unreadable-root");
			writer.AppendChild(element);

			return writer;
		}

		/// <summary>
		/// Create XML fragment with principal
		/// </summary>
		/// <returns>Doc with principal</returns>
		private static XmlDocument ToXMLWriterPrincipal()
		{
			XmlDocument writer = new XmlDocument();

			// Create the root element.
			XmlElement element = writer.CreateElement(string.Empty, "Invoice", string.Empty);
			writer.AppendChild(element);

			return writer;
		}

		#endregion

		#region Additional methods

		/// <summary>
		/// Name of the index-th file cut from inputFile: the same folder and extension, with the
		/// index after the name.
		/// </summary>
		private static string BuildUniqueFileName(string inputFile, int index)
		{
			string folder = Path.GetDirectoryName(inputFile);
			string name = Path.GetFileNameWithoutExtension(inputFile) + "_" + index + Path.GetExtension(inputFile);
			return Path.Combine(folder, name);
		}

		public static List<string> SplitXmlFile(string inputFile, string xmlTag, int chunkSize, ref string errorMessage)
		{
			List<string> files = new List<string>();

			XmlReaderSettings settings = new XmlReaderSettings();
			settings.CheckCharacters = false;

			errorMessage = string.Empty;

			using (XmlReader reader = XmlReader.Create(inputFile, settings))
			{
				int fileIndex = 1;
				int chunkCount = 0;
				XmlDocument doc = ToXMLWriter();
				XmlNode root = null;
				XmlNode output = null;
				// ReadNode leaves the reader on the node after the one it consumed, so the next
				// loop pass must not call Read again.
				bool skipRead = false;
				bool hasMore = false;

				while (true)
				{
					// The reader is already positioned after a node read with ReadNode
					if (skipRead)
						skipRead = false;
					else
						hasMore = reader.Read();

					if (!hasMore)
						break;

					// Matching elements are cut out one at a time, and every chunkSize of them
					// goes to a separate numbered file.
					if (reader.IsStartElement() && reader.Name == xmlTag)
					{
						XmlNode node = null;
						try
						{
							// A parse failure is added to errorMessage and the element is left
							// out, but it still counts toward chunkCount.
							node = ParseElementV3(reader);
						}
						catch (Exception ex)
						{
							errorMessage = errorMessage + ex.Message;
						}

						if (node != null)
						{
							XmlNode clone = doc.ImportNode(node, true);

							// The container element is created once per output file, just before
							// the first element is added to it.
							if (output == null)
							{
								if (root != null)
								{
									// The saved outer element is copied into each output file, so
									// every chunk keeps the same surrounding data.
									XmlNode rootClone = doc.ImportNode(root, true);
									doc.DocumentElement.AppendChild(rootClone);
								}

								XmlNode element = doc.CreateElement("unreadable-chunk");
								output = doc.DocumentElement.AppendChild(element);
							}

							output.AppendChild(clone);
						}

						chunkCount++;

						if (chunkCount == chunkSize)
						{
							string uniqueFileName = BuildUniqueFileName(inputFile, fileIndex);	// Get next filename
							doc.Save(uniqueFileName);											// Save document

							files.Add(uniqueFileName);

							fileIndex++;
							chunkCount = 0;
							// Resetting output and doc here makes the next matching element start
							// a fresh file.
							output = null;
							doc = ToXMLWriter();
						}
					}
					else     // Parse the outer node
					{
						// Only the first matching outer element is kept, and ReadNode consumes its
						// whole subtree.
						if ((root == null) && (reader.NodeType == XmlNodeType.Element) && reader.Name == "ses")
						{
							XmlDocument rootDoc = new XmlDocument();
							root = rootDoc.ReadNode(reader);
							skipRead = true;
						}
					}
				}

				// A final file holds the remaining elements when their number is not a multiple of
				// chunkSize.
				if (chunkCount > 0)
				{
					// Still have some transaction in the last file, so save the file
					string uniqueFileName = BuildUniqueFileName(inputFile, fileIndex);
					doc.Save(uniqueFileName);

					files.Add(uniqueFileName);
				}
			}

			return files;
		}


		/// <summary>
		/// Reads the element at the current reader position, with its attributes and content,
		/// into a new XML node.
		/// </summary>
		/// <param name="reader">XmlReader positioned on the element</param>
		/// <returns>XML element holding a copy of the element read</returns>
		private static XmlNode ParseElementV3(XmlReader reader)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode elementNode = doc.CreateElement(reader.Name);

			// get attributes
			if (reader.HasAttributes)
			{
				// Attributes are copied one by one because the element node is built by hand
				// rather than read as a whole.
				while (reader.MoveToNextAttribute() == true)
				{
					XmlAttribute attr = doc.CreateAttribute(reader.Name);
					attr.Value = reader.Value;
					elementNode.Attributes.Append(attr);
				}

				// The reader must be back on the element itself before ReadSubtree can be called.
				reader.MoveToElement();
			}

			// Get the content of the element
			using (XmlReader subtree = reader.ReadSubtree())
			{
				// The subtree reader starts before its first node, so this Read places it on the
				// element itself.
				subtree.Read();

				XmlNode content = doc.ReadNode(subtree);
				if (content != null)
				{
					// Only the inner content is copied, so the attributes set above are kept.
					elementNode.InnerXml = content.InnerXml;
				}
			}

			return elementNode;
		}

		/// <summary>
		/// Chunk a large XML input to multiple XML documents that include 1 or more repeating nodes of a specified element name.
		/// </summary>
		/// <param name="largeXml">
		/// The large XML input containing multiple repeating nodes.
		/// </param>
		/// <param name="chunkSize">
		/// The maximum number of repeating nodes per chunk.
		/// </param>
		/// <param name="rootNode">
		/// The name of the chunked input's root-level node or metadata.
		/// </param>
		/// <param name="itemNode">
		/// The name of the node that repeats throughout the input document for individual chunking or batch-processing.
		/// </param>
		/// <returns>
		/// A list of XmlDocument objects.
		/// </returns>
		public static List<XmlDocument> ChunkXml(XmlDocument largeXml, int chunkSize, string rootNode, string itemNode)
		{
			var chunkedXml = new List<XmlDocument>();
			// When no item nodes match, the loop never runs and an empty list is returned.
			var totalXmlNodes = largeXml.SelectNodes(string.Format("/{0}/{1}", rootNode, itemNode)).Count;
			var itemNodeCollection = default(XmlNodeList);
			var currentXmlNodeChunk = default(XmlDocument);
			var rootNodeElement = default(XmlElement);
			var itemNodeElement = default(XmlNode);
			// For example, with 7 items and chunkSize 3 the loop runs at 0, 3 and 6, giving chunks
			// of 3, 3 and 1 items.
			for (int currentPosition = 0; currentPosition < totalXmlNodes; currentPosition += chunkSize)
			{
				// XPath positions start at 1, so the range (currentPosition, currentPosition +
				// chunkSize] picks the next chunkSize items.
				itemNodeCollection = largeXml.SelectNodes(string.Format("/{0}/{1}[position() > {2} and position() <= {3}]", rootNode, itemNode, currentPosition, currentPosition + chunkSize));
				currentXmlNodeChunk = new XmlDocument();
				rootNodeElement = currentXmlNodeChunk.CreateElement(rootNode);
				currentXmlNodeChunk.AppendChild(rootNodeElement);
				foreach (XmlNode itemNodeInstance in itemNodeCollection)
				{
					itemNodeElement = currentXmlNodeChunk.ImportNode(itemNodeInstance, true);
					rootNodeElement.AppendChild(itemNodeElement);
				}

				chunkedXml.Add(currentXmlNodeChunk);
			}

			return chunkedXml;
		}

		/// <summary>
		/// Cleans the invalid XML chars.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="pattern">The pattern.</param>
		/// <param name="isChanged">Whether a character was removed</param>
		/// <returns></returns>
		public static string CleanInvalidXmlChars(string text, string pattern, out bool isChanged)
		{
			bool isRemovedSomething = false;

			isChanged = false;
			// With no pattern, the text is returned unchanged and isChanged stays false.
			if (string.IsNullOrEmpty(pattern))
			{
				return text;
			}

			string result = Regex.Replace(text, pattern,
				match =>
				{
					// This flag is set only when at least one match is found, so isChanged reports
					// whether anything was removed.
					isRemovedSomething = true;
					return ""; // replaced with empty string 
				});

			isChanged = isRemovedSomething;
			return result;
		}

		/// <summary>
		/// Cleans an XML input for invalid characters.
		/// </summary>
		/// <param name="xmlText"></param>
		/// <returns></returns>
		public static string SanitizeInvalidXmlCharacters(string xmlText)
		{
			// Ignore null/empty input
			if (string.IsNullOrEmpty(xmlText))
			{
				return xmlText;
			}

			// Handle character references
			string pattern = @"&#(x[0-9A-Fa-f]+|[0-9]+);";
			// References are checked first, so characters written as numeric references are
			// handled the same way as raw ones.
			string sanitized = Regex.Replace(xmlText, pattern, match =>
			{
				string charCode = match.Groups[1].Value;
				int value;

				// Convert hexadecimal or decimal character codes
				if (match.Value.Contains("x") || match.Value.Contains("unreadable-hex-marker"))
				{
					// The regex group keeps the leading x, for example "x1F", so it is dropped
					// before the rest is parsed as base 16.
					value = Convert.ToInt32(charCode.Substring(1), 16);
				}
				else
				{
					value = Convert.ToInt32(charCode, 10);
				}

				// Control characters other than 0x9, 0xA and 0xD, and 0xFFFE, 0xFFFF are invalid
				bool isInvalid = false;
				// Tab, line feed and carriage return are the only values below 0x20 that XML
				// allows.
				if (value < 0x20)
				{
					if (value != 0x9 && value != 0xA && value != 0xD)
						isInvalid = true;
				}
				else if (value == 0xFFFE || value == 0xFFFF)   // Reserved range
				{
					isInvalid = true;
				}

				if (isInvalid)
				{
					return string.Format("unreadable-format", value);
				}

				return match.Value; // Keep valid character references
			});

			// Handle raw characters that are not allowed in XML
			StringBuilder builder = null;
			// Only single chars are checked here, so values beyond the Basic Multilingual Plane
			// are never examined.
			for (int index = 0; index < sanitized.Length; index++)
			{
				char c = sanitized[index];
				bool isInvalid = false;

				if (c < ' ')
				{
					if (c != '\t' && c != '\n' && c != '\r')
						isInvalid = true;
				}
				else if (c >= 0xD800 && c <= 0xDFFF)    // Surrogate range is kept
				{
					// Surrogates are left alone so that pairs encoding characters above 0xFFFF
					// stay intact.
					isInvalid = false;
				}
				else if (c == 0xFFFE || c == 0xFFFF)
				{
					isInvalid = true;
				}

				if (isInvalid)
				{
					// The builder is created only when the first invalid char is found, starting
					// with the valid text before it. If none are found, the original string is
					// returned without copying.
					if (builder == null)
						builder = new StringBuilder(sanitized.Substring(0, index));

					builder.AppendFormat("unreadable-char-format", (int)c);
				}
				else if (builder != null)
				{
					builder.Append(c);
				}
			}

			return builder != null ? builder.ToString() : sanitized;
		}

		/// <summary>
		/// Strips Control characters out of an XML file.
		/// </summary>
		/// <param name="inputFIle">The XML file</param>
		/// <param name="outputFile">The new XML file</param>
		/// <param name="errorMessage">Receives the lines that were changed</param>
		private static void StripControlChars(string inputFIle, string outputFile, ref string errorMessage)
		{
			using (StreamReader reader = new StreamReader(inputFIle))
			{
				using (StreamWriter writer = new StreamWriter(outputFile))
				{
					string line = null;

					//
					// Remove all control characters
					//
					// Take all the characters in the string and only keep
					// the ones whose numeric value is greater than 0x20.
					// Meaing we are only removing characters from the range
					// x00 - X20.
					//

					while ((line = reader.ReadLine()) != null)
					{
						bool isChanged;
						// Tab (0x9), LF (0xA) and CR (0xD) are left out of the class so that line
						// structure and indentation survive.
						string pattern = "[\x0-\x8\xB\xC\xE-\x1F]";   // Removes control characters in range 0x00 - 0x20, but not TAB CR LF

						string result = CleanInvalidXmlChars(line, pattern, out isChanged);
						if (isChanged)
						{
							// The original line, not the cleaned one, is recorded so that each
							// changed line can be identified.
							errorMessage = errorMessage + string.Format("{0}: {1}", Environment.NewLine, line);
						}

						// ReadLine drops the line ending, and WriteLine adds the writer's own
						// newline.
						writer.WriteLine(result);
					}
				}
			}
		}
		#endregion
	}
}
