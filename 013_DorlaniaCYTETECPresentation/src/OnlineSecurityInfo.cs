/*
 * Plain data record: a site's codes, names, host and IP addresses, plus who last modified it,
 * where, how and when.
 */
using System;


/// <summary>
/// Lets serializers that require this attribute persist instances.
/// </summary>
[Serializable]
public class OnlineSecurityInfo
{
	public int CompanyCode
	{
		get;
		set;
	}

	public int SiteCode
	{
		get;
		set;
	}

	public string MasterSiteName
	{
		get;
		set;
	}

	public string SiteName
	{
		get;
		set;
	}

	public string HostName
	{
		get;
		set;
	}

	public string IPAddress
	{
		get;
		set;
	}

	public string ClosedNetworkIP
	{
		get;
		set;
	}

	public DateTime ModifyDate
	{
		get;
		set;
	}

	public int ModifySite
	{
		get;
		set;
	}

	public string ModifyUser
	{
		get;
		set;
	}

	public int ModifyProcess
	{
		get;
		set;
	}
}
