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
			string rand = new System.Random().Next().ToString();
			return string.Format("{0}{1}r={2}", url, splt, rand); 
		}

	}
}
