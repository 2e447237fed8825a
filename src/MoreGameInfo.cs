/*
 * Serializable entry for another game: icon, title, package name, description and link.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MoreGameInfo
{
	public Sprite icon;
	public string title;
	public string packageName;
	[TextArea(3,10)]
	public string description;
	public string url;
}
