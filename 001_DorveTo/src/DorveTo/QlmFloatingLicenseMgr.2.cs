using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace DorveTo
{
	/// <summary>
	/// The top level class providing functionalities for managing floating licensing.
	/// </summary>
	public partial class QlmFloatingLicenseMgr : QlmFloatingBase
	{
		public override bool RegisterLicense(string activationKey, string computerKey, string computerID)
		{
			var success = false;

			var columnValues = new List<AttributeEntry>(3);
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12805), activationKey));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(13035), computerKey));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12974), computerID));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12840), ProductVersion.Major));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12855), ProductVersion.Minor));

			if (UpdateNodeAttributes(_nodeName, StringTable.GetErrorMessage(12898), columnValues))
				success = true;

			// The database file is written back even when the attribute update failed.
			base.UpdateDbFile ();

			return success;
		}

		public override bool UnregisterLicense()
		{
			var success = false;

			var columnValues = new List<AttributeEntry>(3);
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12624), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12391), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12567), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12643), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12667), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12401), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12359), String.Empty));
			columnValues.Add(new AttributeEntry(StringTable.GetErrorMessage(12654), String.Empty));

			if (UpdateNodeAttributes(_nodeName, StringTable.GetErrorMessage(12379), columnValues))
				success = true;

			// The database file is written back whether or not the node was cleared.
			base.UpdateDbFile ();

			return success;
		}

		void PrepareDatabaseFile()
		{
			var dbFile = dbPath + StringTable.GetErrorMessage(14296);
			// File.Move throws if the destination already exists, so an old copy is deleted first.
			// A failed delete is only logged, and the later Move then fails into the outer catch.
			if (File.Exists(dbFile)) {
				try {
					File.Delete(dbFile);
				} catch (Exception ex) {
					SelfHolder573.Log(1, 15, StringTable.GetErrorMessage(13439), ExceptionFormatter.Format(ex));
				}
			}

			// Failures here are logged and not rethrown, so callers get no signal that preparation
			// failed.
			try {
				File.Move (dbPath, dbFile);
				var xDoc = LoadXmlDocument(dbFile);

				var node = xDoc.SelectSingleNode(StringTable.GetErrorMessage(13417));
				if (node != null) {
					node.RemoveAll();
					xDoc.Save (dbFile);
				}
			} catch (Exception ex) {
				SelfHolder573.Log(1, 20, StringTable.GetErrorMessage(13439), ExceptionFormatter.Format(ex));
			}
		}

		public override QlmActivationStatus ActivateFloatingLicense(string nodeName, out string message)
		{
			message = String.Empty;
			var status = QlmActivationStatus.NoMoreLicenses;

			// Nothing is counted or changed unless the cached database is valid. Its status is
			// returned as is.
			status = GetCacheDatabaseValidity(ref message);
			if (status != QlmActivationStatus.DbValid)
				return status;

			int licenseQuantity;
			int licenseUsage;
			if (!GetConfigData(out licenseQuantity, out licenseUsage, out message))
				return QlmActivationStatus.InvalidLicense;

			NodeInfo nodeInfo;
			int activeNodes;
			if (FindNode(nodeName, true, out nodeInfo, out activeNodes))
			{
				status = QlmActivationStatus.AlreadyActivated;
				message = string.Format(AlreadyActivatedMessage, nodeName);

				int updateResult = 0;
				string updateMessage = null;
				// An already-activated node is refreshed only when it is flagged for an update.
				// Nodes are saved only if that update succeeds.
				if (nodeInfo.RequiresUpdate && UpdateNodeLicense(nodeInfo.ActivationKey, nodeInfo.ComputerKey, ref updateResult, ref updateMessage))
				{
					string saveMessage = null;
					SaveNodes(false, -1, ref saveMessage);
				}
			}
			else
			{
				int releasedNodes = 0;
				// Expired nodes are released only when the pool is full, so activating while seats
				// are free never drops stale entries. For example, quantity 5, active 5 and 1
				// released gives 4, which is below 5, so the node is activated.
				if (activeNodes >= licenseQuantity)
					releasedNodes = ReleaseExpiredNodes();

				// Free seats are counted as active minus released, because activeNodes was counted
				// before the release and is not refreshed.
				if (activeNodes - releasedNodes < licenseQuantity)
				{
					if (ActivateNode(nodeName))
					{
						message = string.Format(ActivatedMessage, nodeName);
						status = QlmActivationStatus.Activated;
					}
					else
						status = QlmActivationStatus.FailedToActivate;
				}
				else
				{
					//can't activate a new node without exceeding max license
					message = string.Format(NoMoreLicensesMessage, activeNodes);
					status = QlmActivationStatus.NoMoreLicenses;
				}
			}

			return status;
		}

		public override bool ReleaseFloatingLicense(string nodeName, out string message)
		{
			bool result = false;
			bool connected = false;
			string dateTimeUtc = null;

			message = String.Empty;
			try
			{
				// Release is refused while the network is unavailable, so the seat stays taken
				// until connectivity returns.
				if (IsNetworkUnavailable(ref connected, ref dateTimeUtc))
				{
					message = NoInternetMessage;
					result = false;
				}
				else if (DeactivateNode(nodeName))
				{
					message = string.Format(ReleasedMessage, nodeName);
					result = true;
				}
				else
				{
					message = string.Format(NodeNotFoundMessage, nodeName);
				}
			}
			catch (Exception ex)
			{
				message = string.Format(NodeNotFoundMessage, nodeName) + ExceptionFormatter.Format(ex);
			}
			return result;
		}

		public override QlmActivationStatus IsFloatingLicenseActivated(string nodeName, out string message)
		{
			var status = QlmActivationStatus.NotActivated;
			message = String.Empty;

			status = GetCacheDatabaseValidity(ref message);

			if(status== QlmActivationStatus.DbValid) {
				int updateActivation;

				if (FindNode (nodeName, false, out updateActivation))
				{
					status = QlmActivationStatus.AlreadyActivated;
					message = string.Format(AlreadyActivatedMessage, nodeName);
				}
				else {
					status = QlmActivationStatus.NotActivated;
					message = string.Format(NotActivatedMessage, nodeName);
				}
			}

			return status;
		}

		public override int GetNumberOfRegisteredNodes()
		{
			var nodeList = GetNodeListCacheFormatted();
			char[] separator = {';'};
			// Empty entries are dropped, so stray or trailing separators are not counted. For
			// example, "a;;b;" gives 2.
			var nodes = nodeList.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			return nodes != null ? nodes.Length : -1;
		}

		public override string GetActivatedLicenses(out string message)
		{
			message = String.Empty;

			try
			{
				XmlDocument xDoc = LoadDbDocument();
				if (xDoc != null)
				{
					var node = xDoc.SelectSingleNode(StringTable.GetErrorMessage(11111));
					// A missing node and a load failure both return an empty string. Only the
					// message tells them apart.
					return node != null ? node.InnerXml : string.Empty;
				} else
				{
					message = string.Format(DbLoadFailedMessage, dbPath);
				}
			}
			catch (Exception ex)
			{
				message = ExceptionFormatter.Format(ex);
				SelfHolder573.Log(1, 210, StringTable.GetErrorMessage(10250), string.Format(StringTable.GetErrorMessage(10279), ExceptionFormatter.Format(ex)));
			}
			return string.Empty;
		}

		public override bool IsDbFileValid(string dbFile)
		{
			// Only the file name is compared, ignoring case. The directory part of dbFile is not
			// checked.
			var success = string.Compare(Path.GetFileName(dbFile), StringTable.GetErrorMessage(12203), true) == 0;
			return success;
		}
	}
}
