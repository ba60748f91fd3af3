/*
 * Declares a plain class with three string properties and no behavior; none of the parsers here
 * fill it.
 */
namespace Ralvanor.DataAccesLayer
{
    public class izinciLogin
    {
        public string KullaniciAdi { get; set; }
        public string IsyeriKodu { get; set; }
        public string Password { get; set; }
    }
}
