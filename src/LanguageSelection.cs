/*
 * Fills the attached popup list with Localization's known languages and selects the current one.
 * Whenever the selection changes, it sets Localization.language from the popup's value.
 */
using UnityEngine;

/// <summary>
/// This script, when attached to a popup list, will update its selection based on the language.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			mList.value = Localization.language;
		}

		// The listener is added after the initial value is set, so that setting does not reach
		// OnChange.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange () { Localization.language = UIPopupList.current.value; }
}
