using System;
using System.Collections.Generic;

namespace DorveTo
{
	///<summary>
	/// Feature information descriptor
	///</summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.ToolboxItem(false)]
	[System.Runtime.InteropServices.Guid("393B13DF-F013-42B7-8DBC-DCB705908A59")]
	[System.Runtime.InteropServices.ProgId("Bratelor.QlmFeatureInfo")]
	public class QlmFeatureInfo
	{
		private int featureSet;
		private int featureID;
		private string featureName;
		private bool featureSelected;

		/// <summary>
		/// Creates a new instance of the QlmFeatureInfo class.
		/// </summary>
		public QlmFeatureInfo() { }

		/// <summary>
		/// Clones an existing instance of the QlmFeatureInfo class.
		/// </summary>
		/// <param name="fi">Instance to clone.</param>
		public QlmFeatureInfo(QlmFeatureInfo fi)
		{
			featureID = fi.featureID;
			featureSet = fi.featureSet;
			featureName = fi.featureName;
			featureSelected = fi.featureSelected;
		}

		/// <summary>
		/// Converts the Feature name to a string.
		/// </summary>
		/// <returns>The feature name.</returns>
		public override string ToString()
		{
			return featureName;
		}

		/// <summary>
		/// Creates a generic list of features from a comma seperated
		/// string list.
		/// </summary>
		/// <param name="featureList">Comma seperated list of features.</param>
		/// <returns>A generic list of features.</returns>
		public static List<QlmFeatureInfo> ParseFeatureString(string featureList)
		{
			string[] featureStrings = null;
			string[] featureParts = null;
			List<QlmFeatureInfo> features = null;
			int i = 0;
			char[] fseperators = { ',', ';' };
			char[] fpseperators = { ':' };
			string featureString;
			QlmFeatureInfo newFeature = null;
			bool selected = false;
			// Entries are split on ',' or ';' with empty entries dropped, so "1:2,,3:4;" yields
			// two features. Each entry must hold at least an id and a set, or indexing the parts
			// throws.
			featureStrings = featureList.Split(fseperators, StringSplitOptions.RemoveEmptyEntries);
			features = new List<QlmFeatureInfo>();
			for (int x = 0; x < featureStrings.Length; x++)
			{
				featureString = featureStrings[x];
				featureParts = featureString.Split(fpseperators, StringSplitOptions.RemoveEmptyEntries);
				newFeature = new QlmFeatureInfo();
				// The first part is the Id and the second is the Set, which is the reverse of the
				// "set:id" order that SelectFeatures reads.
				newFeature.Id = Convert.ToInt32(featureParts[0]);
				newFeature.Set = Convert.ToInt32(featureParts[1]);
				// A name is taken only when a third part exists; otherwise Name stays null and
				// ToString returns null.
				selected = featureParts.Length > 2;
				if (selected)
				{
					newFeature.Name = featureParts[2];
				}
				// Every parsed feature starts selected, whether or not it has a name.
				newFeature.Selected = true;
				features.Add(newFeature);
				i++;
			}
			return features;
		}

		/// <summary>
		/// Selects features that have been passed via a comma seperated list.
		/// </summary>
		/// <param name="features">List of features.</param>
		/// <param name="featureList">Comma seperated list of features to be selected.</param>
		public static void SelectFeatures(List<QlmFeatureInfo> features, string featureList)
		{
			// Selection is replaced, not merged: all features are cleared first, so a null or
			// empty list leaves nothing selected.
			UnselectAllFeatures(features);
			if (!string.IsNullOrEmpty(featureList))
			{
				char[] fseperators = { ',', ';' };
				// Here '|' is also accepted between the set and the id, so "1|4" and "1:4" select
				// the same features.
				char[] fpseperators = { ':', '|' };
				string[] numlist = featureList.Split(fseperators, StringSplitOptions.RemoveEmptyEntries);
				foreach (string n in numlist)
				{
					string entry = n.Trim();
					if (!string.IsNullOrEmpty(entry))
					{
						string[] featureParts = entry.Split(fpseperators, StringSplitOptions.RemoveEmptyEntries);
						// The first part is matched against Set and the second against Id.
						int index = Convert.ToInt32(featureParts[0]);
						int featureID = Convert.ToInt32(featureParts[1]);
						// One entry can select several features, because the id is matched as a
						// bit mask against each feature's Id.
						List<QlmFeatureInfo> selectedFeatures = FindFeaturesInfo(features, index, featureID);
						bool found = selectedFeatures != null;
						if (found)
						{
							foreach (QlmFeatureInfo feature in selectedFeatures)
							{
								feature.Selected = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a list of QlmFeatureInfo with the given feature and feature Set.
		/// </summary>
		/// <param name="features">List of features to search.</param>
		/// <param name="featureSet">The feature set that a specified feature must belong to.</param>
		/// <param name="featureID">The feature ID which to match the feature set on.</param>
		/// <returns>List of QlmFeatureInfo.</returns>
		public static List<QlmFeatureInfo> FindFeaturesInfo(List<QlmFeatureInfo> features, int featureSet, int featureID)
		{
			// Returns an empty list, not null, when nothing matches.
			List<QlmFeatureInfo> results = new List<QlmFeatureInfo>();
			foreach (QlmFeatureInfo feature in features)
			{
				bool found = feature.Set == featureSet;//primary filter.
				if (found)
				{
					bool secondaryFilterFound = HasFlag(feature.Id, featureID);//secondary filter.
					if (secondaryFilterFound)
					{
						results.Add(feature);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Unselects (sets QlmFeatureInfo.Selected property to false) all features.
		/// </summary>
		/// <param name="features">FeaturesInfo instance.</param>
		public static void UnselectAllFeatures(List<QlmFeatureInfo> features)
		{
			foreach (QlmFeatureInfo finfo in features)
			{
				finfo.Selected = false;
			}
		}


		/// <summary>
		/// Zero is compared exactly, so it matches only zero. Otherwise the values match when
		/// either one's bits contain the other's: 6 and 2 match because 6 &amp; 2 = 2, and 2 and 6
		/// match because 6 &amp; 2 = 2, which equals the first value. 5 and 2 do not match because
		/// 5 &amp; 2 = 0.
		/// </summary>
		static bool HasFlag(int n1, int n2)
		{
			bool hasFlag = false;
			bool useQuick = n1 == 0 || n2 == 0;
			if (useQuick)
			{
				hasFlag = n1 == n2;
			}
			else
			{
				if ((n1 & n2) == n2 || (n1 & n2) == n1)
				{
					hasFlag = true;
				}
			}
			return hasFlag;
		}

		
		/// <summary>
		/// Gets or sets the Qlm feature set.
		/// </summary>
		public int Set
		{
			get { return featureSet; }
			set { featureSet = value; }
		}

		/// <summary>
		/// Gets or sets the Qlm feature Id.
		/// </summary>
		public int Id
		{
			get { return featureID; }
			set { featureID = value; }
		}

		/// <summary>
		/// Gets or sets the Qlm feature name.
		/// </summary>
		public string Name
		{
			get { return featureName; }
			set { featureName = value; }
		}

		/// <summary>
		/// Gets or sets if the Qlm feature is selected.
		/// </summary>
		public bool Selected
		{
			get { return featureSelected; }
			set { featureSelected = value; }
		}
	}
}
