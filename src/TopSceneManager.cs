/*
 * Starting one second after Start, counts down once per second from 10 and shows the remaining
 * seconds. At zero it activates the web view and stops repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopSceneManager : MonoBehaviour
{
	public GameObject webview;
	public Text countDownText;
	
	private int countDown = 10;
	
	void Start()
	{
		InvokeRepeating("Show", 1, 1);
	}
	
	void Show()
	{
		countDown--;
		countDownText.text = "Show web view in " + countDown + "s";
		if (countDown == 0) {
			webview.SetActive(true);
			CancelInvoke();
		}
	}
}
