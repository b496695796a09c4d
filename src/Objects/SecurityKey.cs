using Contracts.Attributes;
using Contracts.Utils;

namespace DB.Objects
	{
	/// <summary>
	/// Ключи
	/// 
	/// открытый и закрытый ключи
	/// </summary>
	[RussianNames("Ключи", "открытый и закрытый ключи")]
	public class SecurityKey : StuderObject
		{
		/// <summary>
		/// Признак нахождения в ключа в допутсимом диапазоне
		/// </summary>
		public virtual bool HasValidPublicKey
			{
			// A key counts as valid only when it has more than 100 characters, so null or empty
			// gives false.
			get { return !PublicKey.IsNullOrEmpty() ? PublicKey.Length > 100 : false; }
			}
		/// <summary>
		/// Открытый ключ
		/// </summary>
		[RussianNames("Открытый ключ")]
		public virtual string PublicKey { get; set; }

		/// <summary>
		/// Закрытый ключ
		/// </summary>
		[RussianNames("Закрытый ключ")]
		public virtual string PrivateKey { get; set; }

		public virtual ApplicationServer AppServer { get; set; }
		}
	}
