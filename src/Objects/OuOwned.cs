/*
 * Versioned base entity that carries an integer OuCode, which is 0 until set.
 */
namespace DB.Objects
{
    public class OuOwned : VersionedStuderObject
    {
		private int ouCode = 0;

        public virtual int OuCode
        {
			get { return ouCode; }
			set { ouCode = value; }
		}
    }
}
