/*
 * Throws an Exception carrying string.Format(msg, para) whenever the given condition is false.
 */
using System;

public class Assert {
	
	public static void Be(bool condition, string msg, params object[] para) {

		if (!condition) {
			throw new Exception(string.Format(msg,para));
		}
	}
}
