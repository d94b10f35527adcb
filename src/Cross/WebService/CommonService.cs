/*
 * On the first Start in a process, logs in and updates daily history if a saved PlayerPrefs flag
 * marks registration; otherwise registers, then sets that flag and updates history.
 */
using UnityEngine;

namespace Cross.WebService
{
	public class CommonService : Singleton<CommonService>
	{
		private const string RegisteredKey = "Cross.WebService.CommonService.RegisteredKey";
		
		/// <summary>
		/// Static, so only the first instance to start in the process runs the sequence.
		/// </summary>
		private static bool init = true;

		public static bool Registered {
			get {
				return PlayerPrefs.GetInt (RegisteredKey, 0) == 1;
			}
			set {
				if (value) {
					PlayerPrefs.SetInt (RegisteredKey, 1);
				} else {
					PlayerPrefs.SetInt (RegisteredKey, 0);
				}
				PlayerPrefs.Save ();
			}
		}
		
		void Start ()
		{
			if (!init) {
				return;
				
			}
			init = false;
			if (Registered) {
				Service.UserLogin (null);
				Service.UpdateUserDailyHistory (null, null, null);
			} else {
				Service.UserRegister (delegate(User user) {
					if (user == null) {
						// Registered stays false, so the next launch registers again.
						return;
					}
					Registered = true;
					Service.UpdateUserDailyHistory (null, null, null);
				});
			}
		}
	}
}
