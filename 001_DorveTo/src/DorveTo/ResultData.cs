/*
 * Holds one result entry: a text value, a severity, an icon index and a list of child entries, so
 * entries can nest into a tree. Both constructors replace a null text with an empty string and
 * pick the icon from the severity unless an explicit index is given.
 */
using System.Collections.Generic;


namespace DorveTo
{
	public class ResultData
	{
		public enum EItemType : int
		{
			Information = 0,
			Warning = 1,
			Error = 2
		}

		private string itemValue;

		private int imageIndex = -1;

		private EItemType itemType = EItemType.Information;

		/// <summary>
		/// Starts as an empty list, so Details is non-null unless the setter assigns null.
		/// </summary>
		private List<ResultData> details = new List<ResultData>();

		public string ItemValue
		{
			get
			{
				return itemValue;
			}
			set
			{
				itemValue = value;
			}
		}

		/// <summary>
		/// corresponds to one of: IMG_OK,IMG_WARNING,IMG_ERROR
		/// </summary>
		public int ImageIndex
		{
			get
			{
				return imageIndex;
			}
			set
			{
				imageIndex = value;
			}
		}

		public EItemType ItemType
		{
			get
			{
				return itemType;
			}
			set
			{
				itemType = value;
			}
		}

		public List<ResultData> Details
		{
			get
			{
				return details;
			}
			set
			{
				details = value;
			}
		}

		public const int IMG_OK = 0;

		public const int IMG_WARNING = 1;

		public const int IMG_ERROR = 2;

		public ResultData(string item, int imageIndex, EItemType itemType)
		{
			if (item == null)
			{
				ItemValue = "";
			}
			else
			{
				ItemValue = item;
			}
			// ItemType must be assigned before the index is derived, because
			// GetImageIndexForItemType reads it.
			ItemType = itemType;
			// -1 means no explicit index; for example, passing -1 with Warning yields IMG_WARNING
			// (1).
			if (imageIndex == -1)
			{
				ImageIndex = GetImageIndexForItemType();
			}
			else
			{
				ImageIndex = imageIndex;
			}
		}

		public ResultData(string item, EItemType itemType)
		{
			if (item == null)
			{
				ItemValue = "";
			}
			else
			{
				ItemValue = item;
			}
			ItemType = itemType;
			ImageIndex = GetImageIndexForItemType();
		}

		private int GetImageIndexForItemType()
		{
			if (ItemType == EItemType.Information)
			{
				return IMG_OK;
			}
			int result;
			if (ItemType == EItemType.Warning)
			{
				result = IMG_WARNING;
			}
			else
			{
				if (ItemType == EItemType.Error)
				{
					result = IMG_ERROR;
				}
				else
				{
					// Reached only for values outside the three named members, such as
					// (EItemType)5, which fall back to IMG_OK.
					result = IMG_OK;
				}
			}
			return result;
		}
	}
}
