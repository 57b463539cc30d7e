/*
 * Holds border, width and alignment settings for a table as plain auto-properties, with alignment
 * codes numbered explicitly.
 */
namespace AstDocReport
{
    public class DocTable
    {
        public int Border { get; set; }
        public int Width { get; set; }
        public enum eTableAlignment
        {
            kLeft = 0,
            kRight = 1,
            kCenter = 2,
        }
        public eTableAlignment Align { get; set; }
    }
}
