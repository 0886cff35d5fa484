/*
 * Appends a random r query parameter to a URL, using & when it already has a query.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

namespace PatcherSpace
{
	public class Utility
	{
		
		public static string AddRandomParamToUrl(string url)
		{
			char splt = url.IndexOf('?') < 0 ? '?' : '&';
			return string.Format("{0}{1}r={2}", url, splt, new System.Random().Next()); 
		}

	}
}
