/*
 * OnClick calls Send on each entry of sendObjects in list order, and an empty list does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タッチされたら sendObjects のメソッドを順に呼ぶボタン
/// </summary>
public class TouchMessage : MonoBehaviour
{
	public List<CallMethod> sendObjects = new List<CallMethod>();

	void OnClick()
	{
		for (int i = 0; i < sendObjects.Count; i++) {
			sendObjects[i].Send();
		}
	}
}
