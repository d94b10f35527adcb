using UnityEngine;

/// <summary>
/// sendObject の methodName を stringParam 付きで呼ぶ
/// </summary>
[System.Serializable]
public class CallMethod
{
	public GameObject sendObject;
	public string methodName;
	public string stringParam;

	public void Send()
	{
		if (sendObject != null) {
			sendObject.SendMessage(methodName, stringParam, SendMessageOptions.DontRequireReceiver);
		}
	}
}
