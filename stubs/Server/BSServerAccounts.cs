// Stand-in for the app's backend server: the accounts (the sign-in service's plain stand-in).
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

/// <summary>
/// Accounts kept in the store's private collection "accounts": {id (the auth id), email, pwd_salt, pwd_hash,
/// user_id, email_confirmed, email_code}. Codes that would be e-mailed are written to the console.
/// Callers hold the store's Lock.
/// </summary>
public class BSServerAccounts
{
	protected BSServerStore __store;

	public BSServerAccounts(BSServerStore _store)
	{
		__store = _store;
	}

	/// <summary>auth_signUp {email, pwd} → {auth_id}; -2 if the e-mail already has an account.</summary>
	public int signUp(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		string _email = BSServerStore.Text(_params["email"]).Trim();
		string _pwd = BSServerStore.Text(_params["pwd"]);
		if (_email == "" || _pwd == "")
		{
			return -1;
		}
		if (findAccount(_params) != null)
		{
			return -2;
		}
		JsonObject _account = new JsonObject();
		_account["id"] = __store.newId(BSServerStore.ACCOUNTS);
		_account["email"] = _email;
		_account["pwd_salt"] = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
		_account["pwd_hash"] = hash(BSServerStore.Text(_account["pwd_salt"]), _pwd);
		_account["user_id"] = "";
		_account["email_confirmed"] = false;
		_account["email_code"] = "";
		__store.add(BSServerStore.ACCOUNTS, _account);
		JsonObject _result = new JsonObject();
		_result["auth_id"] = BSServerStore.Text(_account["id"]);
		_data = _result;
		return 0;
	}

	/// <summary>auth_signIn {email, pwd} → {auth_id, user_id, email_confirmed}; -1 unknown e-mail, -3 bad password.</summary>
	public int signIn(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		JsonObject _account = findAccount(_params);
		if (_account == null)
		{
			return -1;
		}
		string _pwd = BSServerStore.Text(_params["pwd"]);
		if (hash(BSServerStore.Text(_account["pwd_salt"]), _pwd) != BSServerStore.Text(_account["pwd_hash"]))
		{
			return -3;
		}
		_data = describe(_account);
		return 0;
	}

	/// <summary>auth_recover {email} → {}; prints a recovery code; -1 unknown e-mail.</summary>
	public int recover(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		JsonObject _account = findAccount(_params);
		if (_account == null)
		{
			return -1;
		}
		Console.WriteLine("recovery code for " + BSServerStore.Text(_account["email"]) + ": " + newCode());
		_data = new JsonObject();
		return 0;
	}

	/// <summary>account_link {auth_id, user_id} → {}; links the account to the app's user and prints an e-mail code.</summary>
	public int link(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		JsonObject _account = __store.find(BSServerStore.ACCOUNTS, BSServerStore.Text(_params["auth_id"]));
		if (_account == null)
		{
			return -1;
		}
		_account["user_id"] = BSServerStore.Text(_params["user_id"]);
		sendEmailCode(_account);
		_data = new JsonObject();
		return 0;
	}

	/// <summary>account_sendCode {email} → {}; prints a new e-mail code; -3 if the e-mail is already confirmed.</summary>
	public int sendCode(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		JsonObject _account = findAccount(_params);
		if (_account == null)
		{
			return -1;
		}
		if (BSServerStore.IsTrue(_account["email_confirmed"]))
		{
			return -3;
		}
		sendEmailCode(_account);
		_data = new JsonObject();
		return 0;
	}

	/// <summary>account_verify {email, code} → {}; confirms the e-mail; -3 wrong code.</summary>
	public int verify(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		JsonObject _account = findAccount(_params);
		if (_account == null)
		{
			return -1;
		}
		string _code = BSServerStore.Text(_params["code"]).Trim();
		if (_code == "" || _code != BSServerStore.Text(_account["email_code"]))
		{
			return -3;
		}
		_account["email_confirmed"] = true;
		_account["email_code"] = "";
		__store.save(BSServerStore.ACCOUNTS);
		_data = new JsonObject();
		return 0;
	}

	/// <summary>account_get {email} → {auth_id, user_id, email_confirmed}; -1 unknown e-mail.</summary>
	public int get(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		JsonObject _account = findAccount(_params);
		if (_account == null)
		{
			return -1;
		}
		_data = describe(_account);
		return 0;
	}

	// ======================================================

	/// <summary>The account of _params["email"] (trimmed, ignoring case), or null.</summary>
	protected JsonObject findAccount(JsonObject _params)
	{
		return __store.findBy(BSServerStore.ACCOUNTS, "email", BSServerStore.Text(_params["email"]).Trim());
	}

	protected JsonObject describe(JsonObject _account)
	{
		JsonObject _result = new JsonObject();
		_result["auth_id"] = BSServerStore.Text(_account["id"]);
		_result["user_id"] = BSServerStore.Text(_account["user_id"]);
		_result["email_confirmed"] = BSServerStore.IsTrue(_account["email_confirmed"]);
		return _result;
	}

	/// <summary>Stores a new 6-digit code on the account (saved) and prints it in place of the e-mail.</summary>
	protected void sendEmailCode(JsonObject _account)
	{
		string _code = newCode();
		_account["email_code"] = _code;
		__store.save(BSServerStore.ACCOUNTS);
		Console.WriteLine("e-mail code for " + BSServerStore.Text(_account["email"]) + ": " + _code);
	}

	protected static string newCode()
	{
		return RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
	}

	/// <summary>Salted SHA-256 of the password, as hex.</summary>
	protected static string hash(string _salt, string _pwd)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(_salt + _pwd)));
	}
}
