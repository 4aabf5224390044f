/*
 * Version strings held as compile-time constants, and SubVersao already includes its leading dot.
 */
namespace DorviNia
{
	public static class cVersao
	{
		public const string Versao = "2.88";
		public const string SubVersao = ".4";
	}
}
