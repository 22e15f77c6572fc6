/*
 * Base for message helpers that show localized text as a banner or as a one-button confirmation
 * box. ShowBanner formats the localized text with up to five arguments, and shows the raw key when
 * the lookup returns empty.
 */
using System;
using ConfirmationBox;

/// <summary>
/// Class define normal ScreenShooter
/// </summary>
public class Screenshooter
{
	/// <summary>
	/// A callback that does nothing, shared by every box from ShowBox, so pressing its button runs
	/// no extra code.
	/// </summary>
	static ConfirmationBox.TouchBoxButton emptyBoxCallback = (string tag, ButtonIndex index) => {
		return;
	};
	
	
	/// <summary>
	/// Show Banner
	/// </summary>
	protected void ShowBanner(string key, string str1 = "", string str2 = "", string str3 = "", string str4 = "", string str5 = "")
	{
		// banner only
		if (!LocalizeString.LocalizeStringKey(key).Equals(string.Empty))
			Singleton<BannerManager>.Instance.ShowNormalBannerText(string.Format(LocalizeString.LocalizeStringKey(key), str1, str2, str3, str4, str5));
		else
			Singleton<BannerManager>.Instance.ShowNormalBannerText(key);
	}

	/// <summary>
	/// Show Box
	/// </summary>
	protected void ShowBox(string key)
	{
		// box only
		Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey(key), string.Empty, false, PopupType.ScreenshooterBox, emptyBoxCallback);
	}
}
