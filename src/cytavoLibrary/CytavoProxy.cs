/*
 * Defines the client side of the Cytavo XML-RPC service. Each public method sends its arguments,
 * in order, as one remote call named by its attribute. It casts the reply to a small struct whose
 * public fields are filled from the reply struct's members of the same name. ActivityEditUser, for
 * one, branches on the register field as a result code, while userdata and downloads stay untyped
 * XmlRpcStruct tables. Server faults and transport errors surface as exceptions from Invoke, not
 * as codes.
 */
using System;
using CookComputing.XmlRpc;

namespace cytavoLibrary
{
	public struct LoginValue
	{
		public int login;
		public string token;
		public XmlRpcStruct userdata;
	}

	public struct LogoutValue
	{
		public int logout;
	}

	public struct RegisterValue
	{
		public int register;
	}

	public struct RegisterProductValue
	{
		public int register;
	}

	public struct UnregisterProductValue
	{
		public int unregister;
	}

	public struct DownloadValue
	{
		public XmlRpcStruct downloads;
	}

	// The Cytavo backend over XML-RPC; its address is the setting CYTAVO_URL.
	public class CytavoProxy : XmlRpcClientProtocol
	{
		public CytavoProxy()
		{
			// Read once per proxy; if the variable is missing, Url is left null and the
			// constructor does not check it.
			Url = Environment.GetEnvironmentVariable("CYTAVO_URL");
		}

		[XmlRpcMethod("login")]
		public LoginValue login(string user, string pass, string versionCode, string platform)
		{
			return (LoginValue)Invoke("login", user, pass, versionCode, platform);
		}

		[XmlRpcMethod("logout")]
		public LogoutValue logout(string token)
		{
			return (LogoutValue)Invoke("logout", token);
		}

		[XmlRpcMethod("createUser")]
		public RegisterValue createUser(string mail, string pass, string pass2, string firstname, string lastname, string company, string mailout, bool notification)
		{
			return (RegisterValue)Invoke("createUser", mail, pass, pass2, firstname, lastname, company, mailout, notification);
		}

		[XmlRpcMethod("updateUser")]
		public RegisterValue updateUser(string token, string accountid, string pass, string pass2, string firstname, string lastname, string company, string mailout, bool notification)
		{
			return (RegisterValue)Invoke("updateUser", token, accountid, pass, pass2, firstname, lastname, company, mailout, notification);
		}

		[XmlRpcMethod("registerProduct")]
		public RegisterProductValue registerProduct(string token, string accountid, string artikelnummer, string seriennummer, string pruefdatum, string freitext)
		{
			return (RegisterProductValue)Invoke("registerProduct", token, accountid, artikelnummer, seriennummer, pruefdatum, freitext);
		}

		[XmlRpcMethod("unregisterProduct")]
		public UnregisterProductValue unregisterProduct(string token, string accountid, string artikelnummer, string seriennummer)
		{
			return (UnregisterProductValue)Invoke("unregisterProduct", token, accountid, artikelnummer, seriennummer);
		}

		[XmlRpcMethod("getMasterData")]
		public DownloadValue getMasterData(string token)
		{
			return (DownloadValue)Invoke("getMasterData", token);
		}
	}
}
