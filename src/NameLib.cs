/*
 * Supplies random character names built from text files under the data path. Start builds the full
 * paths and starts a coroutine that loads the family-name, boy-name and girl-name lists one after
 * another. RandomName joins a random family name with a random given name. Until loading
 * completes, or if a file fails, the matching list stays empty and RandomName returns an empty
 * string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelroLix.ARpg.Config;
using UnityEngine;

public class NameLib : MonoBehaviour
{
	private string rootPath = "/nameLib/";

	private string familynameListPath = "familyname.txt";

	private string boynameListPath = "boyname.txt";

	private string girlnameListPath = "girlname.txt";

	private string leftframeListPath = "leftframe.txt";

	private string rightframeListPath = "rightframe.txt";

	private string centersymbolListPath = "centersymbol.txt";

	private List<string> familynameList = new List<string>();

	private List<string> boynameList = new List<string>();

	private List<string> girlnameList = new List<string>();

	private List<string> leftframeList = new List<string>();

	private List<string> rightframeList = new List<string>();

	private List<string> centersymbolList = new List<string>();

	public NameLib()
	{
	}

	private void Start()
	{
		this.rootPath = ConstantConfig.GetDataPath() + this.rootPath;
		this.familynameListPath = this.rootPath + this.familynameListPath;
		this.boynameListPath = this.rootPath + this.boynameListPath;
		this.girlnameListPath = this.rootPath + this.girlnameListPath;
		this.leftframeListPath = this.rootPath + this.leftframeListPath;
		this.rightframeListPath = this.rootPath + this.rightframeListPath;
		this.centersymbolListPath = this.rootPath + this.centersymbolListPath;
		base.StartCoroutine(this.load());
	}

	private IEnumerator load()
	{
		WWW www = new WWW(this.familynameListPath);
		yield return www;
		// A failed request leaves the list unchanged and the next file is still requested.
		if (www.error == null)
		{
			this.familynameList = new List<string>(www.text.Split(new string[] { "\r\r\r\r\n" }, StringSplitOptions.RemoveEmptyEntries));
		}
		WWW www1 = new WWW(this.boynameListPath);
		yield return www1;
		if (www1.error == null)
		{
			this.boynameList = new List<string>(www1.text.Split(new string[] { "\r\r\r\r\n" }, StringSplitOptions.RemoveEmptyEntries));
		}
		WWW www2 = new WWW(this.girlnameListPath);
		yield return www2;
		if (www2.error == null)
		{
			this.girlnameList = new List<string>(www2.text.Split(new string[] { "\r\r\r\r\n" }, StringSplitOptions.RemoveEmptyEntries));
		}
	}

	/// <summary>
	/// Empties all six lists; while they stay empty RandomName returns an empty string.
	/// </summary>
	public void Clean()
	{
		this.familynameList.Clear();
		this.boynameList.Clear();
		this.girlnameList.Clear();
		this.leftframeList.Clear();
		this.rightframeList.Clear();
		this.centersymbolList.Clear();
	}

	/// <summary>
	/// The int overload of Random.Range excludes its maximum, so indices run from 0 to Count-1.
	/// Returns the empty string when the family list or the needed given-name list is empty.
	/// </summary>
	public string RandomName(bool boy)
	{
		string text = string.Empty;
		if (this.familynameList.Count == 0 || (boy && this.boynameList.Count <= 0) || (!boy && this.girlnameList.Count <= 0))
		{
			return text;
		}
		text += this.familynameList[UnityEngine.Random.Range(0, this.familynameList.Count)];
		if (boy)
		{
			text += this.boynameList[UnityEngine.Random.Range(0, this.boynameList.Count)];
		}
		else
		{
			text += this.girlnameList[UnityEngine.Random.Range(0, this.girlnameList.Count)];
		}
		return text;
	}
}
