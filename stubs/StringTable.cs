// Stand-in for the plug-in's hidden string table, which can't be had here. It decodes nothing: each
// id gives its own placeholder, such as "<38083>". Id 38045, which Parse hands to new CultureInfo,
// gives the invariant culture's name, the empty string. Compiled into the plug-in's own assembly.
namespace CS_Border_cladding_profiles_Net_m023
{
	static class StringTable
	{
		public static string GetString(int id)
		{
			return id == 38045 ? "" : "<" + id + ">";
		}
	}
}
