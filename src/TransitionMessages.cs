/*
 * On Awake splits messagesText into messages at each run of three newlines, drops empty pieces,
 * and publishes itself as the static Instance.
 */
using UnityEngine;

public class TransitionMessages : MonoBehaviour 
{
	public static TransitionMessages Instance;
	
	public TextAsset messagesText;
	
	public string[] messages;
	
	void Awake()
	{
		LoadMessages(messagesText.text);
		Instance = this;
	}
	
	public void LoadMessages(string text)
	{
		messages = text.Split( new string[] {"\n\n\n"}, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
