/*
 * Holds three plain data records for catalog media, scheduled catalog media and HTML zip
 * documents, each a set of get/set properties over private fields with no validation. The two
 * media records are parallel: flags are stored as integers, and computed members marked JsonIgnore
 * read them back as booleans. The same members build a disk path from a DbHelper directory plus
 * the stored file name, and classify the file by its extension. Because of JsonIgnore,
 * Newtonsoft.Json writes only the stored fields and skips the derived ones.
 */
using System;
using System.IO;
using ZLinq;
using Newtonsoft.Json;
namespace DualQrScreen.Common
{
	/// <summary>
	/// One catalog media entry; times and identifiers are kept as strings and are never parsed
	/// here.
	/// </summary>
	public class CatalogItem
	{
		private long id;
		private string dateTime;
		private string catalogId;
		private string catalogName;
		private string structureId;
		private string catalogStructureName;
		private string startTime;
		private string endTime;
		private string imageId;
		private string imageName;
		private int position;
		private string originalFileName;
		private string storeFileName;
		/// <summary>
		/// Only the value 1 counts as set for active and isDamaged: IsActive and HasDamage compare
		/// with 1, so 0, 2 or -1 all read as false.
		/// </summary>
		private int active;
		private int isManual;
		private int isDamaged;
		public long Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		public string DateTime
		{
			get
			{
				return dateTime;
			}
			set
			{
				dateTime = value;
			}
		}
		public string CatalogId
		{
			get
			{
				return catalogId;
			}
			set
			{
				catalogId = value;
			}
		}
		public string CatalogName
		{
			get
			{
				return catalogName;
			}
			set
			{
				catalogName = value;
			}
		}
		public string StructureId
		{
			get
			{
				return structureId;
			}
			set
			{
				structureId = value;
			}
		}
		public string CatalogStructureName
		{
			get
			{
				return catalogStructureName;
			}
			set
			{
				catalogStructureName = value;
			}
		}
		public string StartTime
		{
			get
			{
				return startTime;
			}
			set
			{
				startTime = value;
			}
		}
		public string EndTime
		{
			get
			{
				return endTime;
			}
			set
			{
				endTime = value;
			}
		}
		public string ImageId
		{
			get
			{
				return imageId;
			}
			set
			{
				imageId = value;
			}
		}
		public string ImageName
		{
			get
			{
				return imageName;
			}
			set
			{
				imageName = value;
			}
		}
		public int Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
		public string OriginalFileName
		{
			get
			{
				return originalFileName;
			}
			set
			{
				originalFileName = value;
			}
		}
		public string StoreFileName
		{
			get
			{
				return storeFileName;
			}
			set
			{
				storeFileName = value;
			}
		}
		public int Active
		{
			get
			{
				return active;
			}
			set
			{
				active = value;
			}
		}
		public int IsManual
		{
			get
			{
				return isManual;
			}
			set
			{
				isManual = value;
			}
		}
		public int IsDamaged
		{
			get
			{
				return isDamaged;
			}
			set
			{
				isDamaged = value;
			}
		}
		/// <summary>
		/// Joins the catalog directory with StoreFileName, falling back to OriginalFileName and
		/// then to an empty string. With both names null the result is the bare directory. If the
		/// chosen name is a rooted path, Path.Combine returns that name and drops the directory.
		/// </summary>
		[JsonIgnore]
		public string FullPath
		{
			get
			{
				return System.IO.Path.Combine(DbHelper.GetCatalogDirectory(), StoreFileName ?? OriginalFileName ?? "");
			}
		}
		[JsonIgnore]
		public bool IsActive
		{
			get
			{
				return Active == 1;
			}
		}
		[JsonIgnore]
		public bool HasDamage
		{
			get
			{
				return IsDamaged == 1;
			}
		}
		/// <summary>
		/// The name check uses ?? rather than a whitespace test. A StoreFileName of "" therefore
		/// does not fall back to OriginalFileName, and the property returns false even when
		/// OriginalFileName is "a.mp4".
		/// </summary>
		[JsonIgnore]
		public bool IsVideo
		{
			get
			{
				string fileName = StoreFileName ?? OriginalFileName;
				if (string.IsNullOrWhiteSpace(fileName))
				{
					return false;
				}
				// Lowercasing makes the match case-insensitive, so "Clip.MP4" gives ".mp4" and
				// counts as video. A name with no extension gives "" and falls through to false.
				string extension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
				if (!(".mp4" == extension) && !(".avi" == extension) && !(".mkv" == extension) && !(".mov" == extension) && !(".wmv" == extension))
				{
					return ".flv" == extension;
				}
				return true;
			}
		}
		/// <summary>
		/// Follows the same rules as IsVideo for choosing the name and its case, but matches image
		/// extensions. A file can never be both, because the two extension lists share no entry.
		/// </summary>
		[JsonIgnore]
		public bool IsImage
		{
			get
			{
				string fileName = StoreFileName ?? OriginalFileName;
				if (string.IsNullOrWhiteSpace(fileName))
				{
					return false;
				}
				string extension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
				if (!(".jpg" == extension) && !(".jpeg" == extension) && !(".png" == extension) && !(".gif" == extension) && !(".bmp" == extension))
				{
					return ".webp" == extension;
				}
				return true;
			}
		}
		/// <summary>
		/// A new item starts active at position 1, while isManual and isDamaged keep their default
		/// 0. Both IsActive and HasDamage depend on these values.
		/// </summary>
		public CatalogItem()
		{
			position = 1;
			active = 1;
		}
	}
	/// <summary>
	/// Mirrors CatalogItem with scheduler id and name added. Its file lives under a directory
	/// chosen by the catalog name rather than a single catalog directory.
	/// </summary>
	public class ScheduleCatalogItem
	{
		private long id;
		private string dateTime;
		private string schedulerId;
		private string schedulerName;
		private string catalogId;
		private string catalogName;
		private string structureId;
		private string catalogStructureName;
		private string startTime;
		private string endTime;
		private string imageId;
		private string imageName;
		private int position;
		private string originalFileName;
		private string storeFileName;
		private int active;
		private int isManual;
		private int isDamaged;
		public long Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		public string DateTime
		{
			get
			{
				return dateTime;
			}
			set
			{
				dateTime = value;
			}
		}
		public string SchedulerId
		{
			get
			{
				return schedulerId;
			}
			set
			{
				schedulerId = value;
			}
		}
		public string SchedulerName
		{
			get
			{
				return schedulerName;
			}
			set
			{
				schedulerName = value;
			}
		}
		public string CatalogId
		{
			get
			{
				return catalogId;
			}
			set
			{
				catalogId = value;
			}
		}
		public string CatalogName
		{
			get
			{
				return catalogName;
			}
			set
			{
				catalogName = value;
			}
		}
		public string StructureId
		{
			get
			{
				return structureId;
			}
			set
			{
				structureId = value;
			}
		}
		public string CatalogStructureName
		{
			get
			{
				return catalogStructureName;
			}
			set
			{
				catalogStructureName = value;
			}
		}
		public string StartTime
		{
			get
			{
				return startTime;
			}
			set
			{
				startTime = value;
			}
		}
		public string EndTime
		{
			get
			{
				return endTime;
			}
			set
			{
				endTime = value;
			}
		}
		public string ImageId
		{
			get
			{
				return imageId;
			}
			set
			{
				imageId = value;
			}
		}
		public string ImageName
		{
			get
			{
				return imageName;
			}
			set
			{
				imageName = value;
			}
		}
		public int Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
		public string OriginalFileName
		{
			get
			{
				return originalFileName;
			}
			set
			{
				originalFileName = value;
			}
		}
		public string StoreFileName
		{
			get
			{
				return storeFileName;
			}
			set
			{
				storeFileName = value;
			}
		}
		public int Active
		{
			get
			{
				return active;
			}
			set
			{
				active = value;
			}
		}
		public int IsManual
		{
			get
			{
				return isManual;
			}
			set
			{
				isManual = value;
			}
		}
		public int IsDamaged
		{
			get
			{
				return isDamaged;
			}
			set
			{
				isDamaged = value;
			}
		}
		/// <summary>
		/// The directory comes from DbHelper.GetScheduleCatalogDirectory with CatalogName, or with
		/// "" when CatalogName is null. The file name is chosen as in CatalogItem: StoreFileName,
		/// then OriginalFileName, then "".
		/// </summary>
		[JsonIgnore]
		public string FullPath
		{
			get
			{
				return System.IO.Path.Combine(DbHelper.GetScheduleCatalogDirectory(CatalogName ?? ""), StoreFileName ?? OriginalFileName ?? "");
			}
		}
		[JsonIgnore]
		public bool IsActive
		{
			get
			{
				return Active == 1;
			}
		}
		[JsonIgnore]
		public bool HasDamage
		{
			get
			{
				return IsDamaged == 1;
			}
		}
		[JsonIgnore]
		public bool IsVideo
		{
			get
			{
				string fileName = StoreFileName ?? OriginalFileName;
				if (string.IsNullOrWhiteSpace(fileName))
				{
					return false;
				}
				string extension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
				if (!(".mp4" == extension) && !(".avi" == extension) && !(".mkv" == extension) && !(".mov" == extension) && !(".wmv" == extension))
				{
					return ".flv" == extension;
				}
				return true;
			}
		}
		[JsonIgnore]
		public bool IsImage
		{
			get
			{
				string fileName = StoreFileName ?? OriginalFileName;
				if (string.IsNullOrWhiteSpace(fileName))
				{
					return false;
				}
				string extension = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
				if (!(".jpg" == extension) && !(".jpeg" == extension) && !(".png" == extension) && !(".gif" == extension) && !(".bmp" == extension))
				{
					return ".webp" == extension;
				}
				return true;
			}
		}
		/// <summary>
		/// Uses the same start values as CatalogItem, so a new scheduled entry is active at
		/// position 1.
		/// </summary>
		public ScheduleCatalogItem()
		{
			position = 1;
			active = 1;
		}
	}
	/// <summary>
	/// Record for an HTML document held in a zip. It has no derived members, so every property
	/// takes part in JSON serialization.
	/// </summary>
	public class HtmlZipItem
	{
		private long id;
		private string dateTimeText;
		private string docZipId;
		private string htmlZipName;
		private string htmlName;
		private string filePath;
		private int isManual;
		public long Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		/// <summary>
		/// The property name stays lowercase while its field is dateTimeText. By default
		/// Newtonsoft.Json serializes under the property name, so the JSON key is "datetime".
		/// </summary>
		public string datetime
		{
			get
			{
				return dateTimeText;
			}
			set
			{
				dateTimeText = value;
			}
		}
		public string DocZipId
		{
			get
			{
				return docZipId;
			}
			set
			{
				docZipId = value;
			}
		}
		public string HtmlZipName
		{
			get
			{
				return htmlZipName;
			}
			set
			{
				htmlZipName = value;
			}
		}
		public string HtmlName
		{
			get
			{
				return htmlName;
			}
			set
			{
				htmlName = value;
			}
		}
		public string FilePath
		{
			get
			{
				return filePath;
			}
			set
			{
				filePath = value;
			}
		}
		public int IsManual
		{
			get
			{
				return isManual;
			}
			set
			{
				isManual = value;
			}
		}
		/// <summary>
		/// Sets nothing: all strings start null and isManual starts at 0.
		/// </summary>
		public HtmlZipItem()
		{
		}
	}
}
