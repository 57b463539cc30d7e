/*
 * Declares an empty row type with only a no-argument constructor.
 */
namespace AstDocReport
{
    public class Row
    {
        public Row()
        {
        }
    }
}
