/*
 * Maps source strings to translations read from XML, falling back to the source text when no
 * mapping exists. LoadText fills the map from the root's child elements that carry both origin and
 * translation attributes, and the indexer reads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;

namespace PatcherSpace
{
	public class StringTable
	{
		Dictionary<string, string> m_stringMap;

		public StringTable()
		{
		}

		public bool LoadText(string content)
		{
			// A new map is created before parsing, so a failed load leaves an empty or partly
			// filled table instead of the previous one.
			m_stringMap = new Dictionary<string, string>();
			try 
			{
				SecurityElement root = SecurityXml.FromString(content);
				if (root == null)
				{
					return false;
				}

				if (root.Children != null)
				{
					foreach (object subobj in root.Children)
					{
						if (subobj is SecurityElement)
						{
							SecurityElement subel = (SecurityElement)subobj;

							object origin = subel.Attributes["origin"];
							object translation = subel.Attributes["translation"];
							if (origin != null && translation != null)
							{
								// When origin values repeat, the later element wins.
								m_stringMap[origin.ToString()] = translation.ToString();
							}
						}
					}
				}
			}
			catch(System.Security.XmlSyntaxException)
			{
				return false;
			}
			catch(System.NullReferenceException)
			{
				return false;
			}

			return true;
		}

		public String this[string origin]
		{
			get
			{
				string value;
				if (m_stringMap != null && m_stringMap.TryGetValue(origin, out value))
				{
					return value;
				}
				return origin;
			}
		}
	}

}// namespace PatcherSpace
