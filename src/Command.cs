/*
 * Sends one HTTP POST to the configured server and turns the reply into a typed Response,
 * reporting the outcome through the Completed event. A subclass supplies the URL path through
 * MakeRequestXml and the parser through CreateResponse. Send appends the path to ConfigManager's
 * server address and starts a PHRequest. When that request finishes, OnRequestCompleted checks
 * transport, then HTTP status, then parsing. Each of those paths ends in Complete, which stores
 * result, response and exception and clears the running request, so callers subscribe to Completed
 * before Send and read allOK, response or exception in the handler.
 */
using LitJson;
using NetHelper;
using System;
using System.IO;
using System.Net;
using UnityEngine;

public abstract class Command
{
	/// <summary>
	/// Values held in m_nResult: 0 when the request and its parsing both finished, 1 for any
	/// failure along the way.
	/// </summary>
	public const int kResult_OK = 0;
	public const int kResult_Error = 1;

	/// <summary>
	/// Command name strings; the FT commands in this document pass their own route strings to the
	/// constructor instead.
	/// </summary>
	public const string kCommand_ConfigInfo = "ConfigInfo";
	public const string kCommand_SelectUser = "SelectUser";
	public const string kCommand_AbandonDungeon = "AbandonDungeon";
	public const string kCommand_CardPurchaseByGold = "CardPurchaseByGold";
	public const string kCommand_CardPurchaseByMarbleBegin = "CardPurchaseByMarbleBegin";
	public const string kCommand_CardPurchaseByMarbleComplete = "CardPurchaseByMarbleComplete";
	public const string kCommand_CheckUserHeroName = "CheckUserHeroName";
	public const string kCommand_ContinueDungeonByMarbleBegin = "ContinueDungeonByMarbleBegin";
	public const string kCommand_ContinueDungeonByMarbleComplete = "ContinueDungeonByMarbleComplete";
	public const string kCommand_CompleteDungeon = "CompleteDungeon";
	public const string kCommand_CreateUserHero = "CreateUserHero";
	public const string kCommand_EnhanceCard = "EnhanceCard";
	public const string kCommand_EvolutionCard = "EvolutionCard";
	public const string kCommand_FailDungeon = "FailDungeon";
	public const string kCommand_FriendMaxClearedDungeons = "FriendMaxClearedDungeons";
	public const string kCommand_GoldPurchaseBegin = "GoldPurchaseBegin";
	public const string kCommand_GoldPurchaseComplete = "GoldPurchaseComplete";
	public const string kCommand_HeroSlotPurchaseBegin = "HeroSlotPurchaseBegin";
	public const string kCommand_HeroSlotPurchaseComplete = "HeroSlotPurchaseComplete";
	public const string kCommand_JobChangeByGold = "JobChangeByGold";
	public const string kCommand_OrganizeCard = "OrganizeCard";
	public const string kCommand_PlayDungeon = "PlayDungeon";
	public const string kCommand_SelectUserCard = "SelectUserCard";
	public const string kCommand_SelectUserHero = "SelectUserHero";
	public const string kCommand_PurchaseCard = "PurchaseCard";
	public const string kCommand_PurchaseGold = "PurchaseGold";
	public const string kCommand_PurchaseMarble = "PurchaseMarble";

	protected string m_sCommand;

	/// <summary>
	/// Set by Send and cleared by Complete, so running can be true only between those two points.
	/// </summary>
	protected PHRequest m_phRequest;
	protected int m_nResult;
	protected Response m_response;
	protected System.Exception m_exception;

	// state machine의 구현을 간편하게 하기 위하여 추가된 변수
	protected int m_nStateTag;
	protected System.Object m_stateData;

	public Command(string sCommand)
	{
		m_sCommand = sCommand;
	}

	public event EventHandler Completed;

	/// <summary>
	/// True only when transport and parsing succeeded and the parsed Response also reports ok; a
	/// 200 reply whose Response is not ok still gives false.
	/// </summary>
	public virtual bool allOK
	{
		get { return ok && m_response != null && m_response.ok; }
	}

	public virtual string command
	{
		get { return m_sCommand; }
	}

	public virtual System.Exception exception
	{
		get { return m_exception; }
	}

	public virtual bool ok
	{
		get { return m_nResult == kResult_OK; }
	}

	public virtual Response response
	{
		get { return m_response; }
	}

	public virtual int result
	{
		get { return m_nResult; }
	}

	public virtual bool running
	{
		get { return m_phRequest != null && m_phRequest.running; }
	}

	public virtual System.Object stateData
	{
		get { return m_stateData; }
		set { m_stateData = value; }
	}

	public virtual int stateTag
	{
		get { return m_nStateTag; }
		set { m_nStateTag = value; }
	}

	protected virtual void Complete(int nResult, Response response, System.Exception exception)
	{
		// Cleared before the handlers run so running already reads false inside Completed, where a
		// handler may start a new Send.
		m_phRequest = null;

		m_nResult = nResult;
		m_response = response;
		m_exception = exception;

		if (Completed != null)
		{
			Completed(this, EventArgs.Empty);
		}
	}

	public abstract Response CreateResponse();

	protected virtual string MakeRequestXml()
	{
		return string.Empty;
	}

	protected virtual void OnRequestCompleted(object sender, EventArgs e)
	{
		PHRequest phRequest = (PHRequest)sender;

		// A non-zero result means the request failed before any reply was read; the transport
		// exception is kept and no Response is built.
		if (phRequest.result != 0)
		{
			Complete(kResult_Error, null, phRequest.exception);
			return;
		}

		PHResponse phResponse = (PHResponse)phRequest.response;
		// Any status other than 200 is an error, with the status description wrapped as the
		// exception, and the body is not parsed.
		if (phResponse.statusCode != System.Net.HttpStatusCode.OK)
		{
			Complete(kResult_Error, null, new System.Exception(phResponse.statusDescription));
			return;
		}

		int nResult = kResult_OK;
		Response response = null;
		System.Exception exception = null;

		// Failures inside a subclass's HandleXml, such as a missing JSON key or int.Parse on
		// non-numeric text, are caught here and reported as kResult_Error; if CreateResponse
		// succeeded, the partly filled response is still passed on.
		try
		{
			response = CreateResponse();
			response.Handle(phResponse.content);
		}
		catch (System.Exception ex)
		{
			nResult = kResult_Error;
			exception = ex;
		}

		Complete(nResult, response, exception);
	}

	public virtual void Send()
	{
		PHRequest phRequest = new PHRequest();
		phRequest.Completed += OnRequestCompleted;

		// The subclass path is concatenated to strServerAddress with no separator added, so any
		// slash between them must come from the address.
		HttpWebRequest httpWebRequest = WebRequest.Create(Singleton<ConfigManager>.Instance.strServerAddress + MakeRequestXml()) as HttpWebRequest;
		httpWebRequest.Method = "POST";
		phRequest.httpWebRequest = httpWebRequest;

		phRequest.Begin();

		m_phRequest = phRequest;
	}

	public virtual void TraceStatus()
	{
		string sTrace = "[" + this.GetType().Name + "]";

		sTrace += "\nresult = " + m_nResult;
		// Response fields are read only when the result is OK, because the transport and non-200
		// paths leave m_response null.
		if (m_nResult == kResult_OK)
		{
			sTrace += "\nresponse.result = " + m_response.result + ", response.errorMessage = " + m_response.errorMessage;
		}

		DGDEFINE.LOG(sTrace);
	}

}
