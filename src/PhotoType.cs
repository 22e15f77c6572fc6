using UnityEngine;

public class PhotoType
{
		/// <summary>
		/// 確定是不是facebook頭像
		/// 將其抽出來避免未來新增類型時會出錯
		/// </summary>
		/// <returns><c>true</c>, if photo was ised, <c>false</c> otherwise.</returns>
		/// <param name="uType">User type.</param>
		public static bool IsFacebookPhoto (byte uType)
		{
				bool isFacebook = false;

				byte valueUType = (byte)(uType & 0x3F);
				byte valueisUploadType = (byte)(uType & 0x80);

				if (valueUType == 0) {
						if (valueisUploadType == 0) {
								isFacebook = true;
						} else {
								isFacebook = false;
						}
				} else {
						isFacebook = false;
				}

				return isFacebook;
		}

}
