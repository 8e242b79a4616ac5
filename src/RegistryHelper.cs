/*
 * Writes a string registry value through the writable key from CreateSubKey, which is closed again
 * as soon as the value is set.
 */
using Microsoft.Win32;

namespace PPTZHLantenor
{
	/// <summary>
	/// 注册表读写
	/// </summary>
	public class RegistryHelper
	{
		/// <summary>
		/// 设置注册表值，子键不存在时先创建。
		/// </summary>
		public void SetRegistryData(RegistryKey root, string subKey, string name, string value)
		{
			using (RegistryKey key = root.CreateSubKey(subKey))
			{
				key.SetValue(name, value);
			}
		}
	}
}
