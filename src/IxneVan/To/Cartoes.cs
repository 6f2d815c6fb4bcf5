/*
 * Carries one string value, cartoes, and no logic.
 */
namespace IxneVan.To
{
    public class Cartoes
    {
        public string cartoes { get; set; }
    }
}
