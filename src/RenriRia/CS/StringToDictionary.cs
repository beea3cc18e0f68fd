/*
 * Splits delimited text to build a key/value dictionary, a string array, or a membership test.
 * Only the first character of the delimiter is used.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenriRia.CS {

/**
 * 第一引数=key,string,第二引数=value,string
 * 例えば"1000,1"を
 * 引数
 * @param text "1000,1"
 * @param delimiter ","
 * @return {"1000":"1"}
 */
public class StringToDictionary {
	public static Dictionary<string, string> Parse(string text, string delimiter = ",") {
		// 空文字でも空のデータを返してnullを返さない事でnullチェックを避けられるようにしている
		Dictionary<string, string> dict = new Dictionary<string, string>();
		// Null is not equal to string.Empty, so a null text reaches Split and its exception is
		// caught below.
		if (text == string.Empty) { return dict; }
		try {
			// 文字配列にする ex) ["1000","1"]
			string[] arr = text.Split(delimiter.ToCharArray()[0]);
			// Items are taken in pairs: "1000,1,2000,5" gives {"1000":"1","2000":"5"}. With an odd
			// count, the last key has no value. The lookup of arr[i+1] then throws, and the pairs
			// added before it are kept. A duplicate key also throws from Add, which ends the loop
			// the same way.
			for (int i = 0; i < (arr.Length); i = i + 2) {
				dict.Add(arr[i].Trim(), arr[i+1].Trim());
			} // for
		} catch {
			// Every error is swallowed here; Configure.Condition receives a log callback under the
			// "Dev" name.
			Configure.Condition("Dev", () => {
				Debug.Log ("StringToDictionary Parse Error /"+text);
			});
		}
		return dict; // 実質{"1000":"1"}
	}

	public static string[] ParseArray(string text, string delimiter = ",") {
		// There is no empty check or try here: "" gives a one-element array holding "", and null
		// throws to the caller.
		string[] arr = text.Split(delimiter.ToCharArray()[0]);
		return arr; // 実質{"1000","1"}
	}

	public static bool FindString(string text, string findText, string delimiter = ",") {
		// 空文字でも空のデータを返してnullを返さない事でnullチェックを避けられるようにしている
		if (text == string.Empty) { return false; }
		try {
			string[] arr = text.Split(delimiter.ToCharArray()[0]);
			for (int i = 0 ; i < arr.Length ; i++) {
				// Each item is trimmed but findText is not, so " 1" never matches.
				if (arr[i].Trim() == findText) {
					return true;
				}
			}
		} catch {
			Configure.Condition("Dev", () => {
				Debug.Log ("StringToDictionary FindString Error /"+text+"/"+findText);
			});
		}
		return false;
	}
}
}
