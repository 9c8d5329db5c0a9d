/*
 * An attribute that takes a Type, which its constructor ignores.
 */
using System;

public class MonoPInvokeCallbackAttribute : System.Attribute {
	public MonoPInvokeCallbackAttribute(Type t) {}
}
