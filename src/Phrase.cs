/*
 * Serializable so Unity can save text and duration inside other objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Phrase{

	public string phraseText;
	public string phraseDuration;


}
