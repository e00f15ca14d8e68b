using UnityEngine;
using System;

/*
 * MonoPInvokeCallbackAttribute.cs
 * 
 * A System.Attribute attribute designed to avoid an issue with IL2CPP game conversion.
 * Using this attribute to mark methods that accessed from Java is required.
 * If we don't use this attribute, sometimes error occurs when building iOS game from converted C++ file.
 */
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	/// <summary>
	/// The type argument is accepted but never stored or used.
	/// </summary>
	public MonoPInvokeCallbackAttribute (Type type)
	{
	}
}
