/*
 * Runs the in-play screen of a two-lane game. OnAwake builds the background, hero layers, attack
 * buttons and overlay layers once. InitGame resets them and shows the selected hero, and AppearEnd
 * then starts wave stage 1 and enables input. Each frame, Update measures FPS, applies a finished
 * ad revive, reads keys, spawns monsters while the local wave stage matches
 * MainApp.instance.Game's, advances stages once the field is clear, and starts monster attacks by
 * distance. A death goes through ContinueGame, which either offers an ad continue or calls
 * EndGameTimer; EndGameTimer schedules EndGame, which sends the play-end command that opens the
 * result popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLib;

public class UIGame : GLUIPopup
{
	/// <summary>
	/// Design size of the popup; the right attack button is placed 60 units in from this width.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	
	// Background
	private GLUISprite m_sprMainBG 		= null;	// 배경
	private GLUISprite m_sprBGGround 	= null;	// 바닥
	private GLUISprite m_sprBossBG		= null;	// Boss BG
	
	public int	m_nTestCount			= 0;
	
	private Rect 	m_BackgroundRect;				// 화면 영역 Rect
	
	// Game State
	private int 	m_nMongPosition;				// 몬스터 위치

	/// <summary>
	/// Counts monsters spawned through this screen; reset to 0 by InitGame.
	/// </summary>
	private int 	m_nWaveIndex;					// Wave Index
	/// <summary>
	/// Local wave stage: 0 means play has not started, and Update spawns only while it equals
	/// Game.GetWaveStage(). When the game's stage moves ahead, SetNextStage copies it back.
	/// </summary>
	private int		m_nWaveStage;					// Wave Stage
	
	private int		m_nLeftLineTotalMonsterCount;	// 왼쪽 모니터 총 발사된 수
	private int		m_nRightLineTotalMonsterCount;	// 오른쪽 모니터 총 발사된 수 
	private int		m_nTotalMonsterCount;			// 전체 총 발사된 수

	// 게임 변수
	private bool	m_bEndFlag 				= false;	// 게임 종료
	
	// New UI
	private GLUILabel m_labelHitState 		= null;		// MISS
	private GLUILabel m_labelStage			= null;		// Stage Level
	/// <summary>
	/// Gates the whole input, spawning and attack-check section of Update; cleared by pause, game
	/// end and stage clear.
	/// </summary>
	private bool	m_bstartFlag 			= false;	// Start 상태
	
	private GLUIButton m_btnLeft 			= null;		// Left 공격키
	private GLUIButton m_btnRight 			= null;		// Right 공격키
	private GLUIButton m_btnSpecial 		= null;		// Special 키

	private GLUILabel m_labelNotice 		= null;		// 시작 / 종료 
	
	// Special Skill
	private GLUISprite	m_sprSpecial		= null;		// 스페셜
	
	private UILayerComboLabel m_xCombo;					// Combo 카운트
	private UILayerScore	m_xScore;					// Score

	// Boss
	private UILayerBossWarning m_xWarning;
	
	// Continue Layer
	private UILayerContinue m_layerContinue;
	
	// AD
	private UnityEngine.Advertisements.ShowOptions	m_xShow;
	private bool	m_bStartShowing					= false;
	/// <summary>
	/// Tick recorded when the continue layer opens; after a finished ad, Update subtracts it from
	/// the current tick to shift cooldown and wave timers by the time spent away.
	/// </summary>
	private long 	m_n64AdViewTickTime				= 0;

	// 특수공격
	private long 	m_n64UseSpecialSkillTime		= 0;
	
	private GLUISprite	m_sprBarrier				= null;			// 무적 배리어
	private UILayerSpecial	m_xSpecial				= null;			// 특수기술

	private UILayerCommonConfirm m_xExitLayer		= null;			// Exit Layer

	private UILayerSpecialButton m_layerSpecialButton = null;		// Special Button

	private UILayerBossHPBar	m_xBossHPBar;

	/// <summary>
	/// Subtracted from the Y of the boss HP bar, combo and score layers, so with 100 the boss bar
	/// sits at 976 - 100 = 876.
	/// </summary>
	private float m_fBannerSize;

	/// <summary>
	/// Frames counted since m_n64OldTick; Update pushes this count to Game.SetFPS after each
	/// interval longer than 10,000,000 ticks.
	/// </summary>
	private int m_nTempFPS								= 0;
	private long m_n64OldTick							= 0;
	private int m_nFPSValue								= 0;

	private bool m_bCheck								= true;
	/// <summary>
	/// Written by the ad result callback and polled in Update; only the value "Finished" triggers a
	/// revive, and Update empties it again afterwards.
	/// </summary>
	private string m_strAdResult						= string.Empty;

	
	/// <summary>
	/// Builds every child node once, in a fixed order. The later show/hide calls only toggle
	/// visibility on these nodes, so none of them may be left null.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

		m_nWaveIndex              			= 0;
		m_nWaveStage              			= 0;
		
		m_fBannerSize						= 100f;

		m_nMongPosition           			= 0;

		m_nTotalMonsterCount      			= 0;

		m_nTempFPS		= 0;
		m_n64OldTick	= 0;
		m_nFPSValue		= 0;

		m_bEndFlag              			= false;

		MainApp.instance.Game.initDefaultSetting();

		// The 1920x1080 content is anchored at its centre and placed at the middle of the virtual
		// screen. EndGameTimer relies on this position when it offsets World-type effects.
		this.SetContentSize( kContentWidth , kContentHeight );
		
		this.SetAnchor( 0.5f, 0.5f );
		this.position = GLScreen.virtualSize * 0.5f;
		
		// 배경
		//-------------------------------------------------
		m_sprMainBG = GLUISprite.Create();
		m_sprMainBG.SetSpriteFrame( Singleton<TK2DSCManager> .Instance.GetData("SCBackground" ), "BG_inplay_type1_BG");
		AddChild( m_sprMainBG );
		//-------------------------------------------------
		
		// 보스 배경 - Evil
		//-------------------------------------------------
		m_sprBossBG = GLUISprite.Create();
		m_sprBossBG.SetSpriteFrame( Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "sprit_inplay_Devil");
		m_sprBossBG.SetScale(4f, 4f);
		// Stays hidden until Update spawns a grade-2 (boss) monster.
		m_sprBossBG.visible = false;
		AddChild( m_sprBossBG );
		//-------------------------------------------------
		
		
		m_sprBGGround = GLUISprite.Create();
		m_sprBGGround.SetSpriteFrame( Singleton<TK2DSCManager> .Instance.GetData("SCBackground" ), "BG_inplay_type1_ground");
		AddChild( m_sprBGGround );

		
						
		// Rect
		//-------------------------------------------------------------		
		m_BackgroundRect = m_sprMainBG.boundingRect;
		MainApp.instance.GamePlayer.InitHeroSturct();
		MainApp.instance.GamePlayer.CreateLayerHero();
		
		// Every hero layer is placed at the same standard point and hidden. Because all share one
		// position, the distance checks can use LayerHero[0] for whichever hero is selected.
		for( int i = 0; i < MainApp.instance.GamePlayer.LayerHero.Length; i++)
		{
			MainApp.instance.GamePlayer.LayerHero[i].SetPosition(MainApp.instance.Game.fStandardPositionX,
			                                                     MainApp.instance.Game.fStandardPositionY);
			MainApp.instance.GamePlayer.LayerHero[i].visible = false;
			AddChild( MainApp.instance.GamePlayer.LayerHero[i] );
		}

		if( m_sprBarrier == null )
		{
			m_sprBarrier = GLUISprite.Create();
			m_sprBarrier.SetSpriteFrame( Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "sprit_inplay_barrier");
			m_sprBarrier.SetPosition(MainApp.instance.Game.fStandardPositionX,
			                         MainApp.instance.Game.fStandardPositionY);
			m_sprBarrier.SetAnchor(0.5f,0.0f);
			m_sprBarrier.SetScale(2.0f,2.0f);			
			m_sprBarrier.visible = false;
			AddChild( m_sprBarrier );
		}

		if( m_layerSpecialButton == null )
		{
			m_layerSpecialButton = UILayerSpecialButton.Create();
			m_layerSpecialButton.SetPosition(MainApp.instance.Game.fStandardPositionX, 0);
			m_layerSpecialButton.SetAnchor(0.5f,0.0f);
			m_layerSpecialButton.SetButtonEvent(OnSpecialButtonClicked);
			AddChild( m_layerSpecialButton );
		}
		
		// 공격버튼
		//-------------------------------------------------------------
		m_btnLeft = GLUIButton.Create();
		m_btnLeft.SetRegularSpriteFrame( GLUIButton.kState_Normal, Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "button_inplay_attack_L_normal");
		m_btnLeft.SetRegularSpriteFrame( GLUIButton.kState_Pressed, Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "button_inplay_attack_L_press");
		m_btnLeft.SetRegularSpriteFrame( GLUIButton.kState_Disabled, Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "button_inplay_attack_L_press");
		m_btnLeft.SetPosition( 60, 50 );
		// Scales the button to cover 400x700 units; a 200x350 frame, for example, gets scale 2x2.
		m_btnLeft.SetScale( 400 / m_btnLeft.contentSize.x, 700 / m_btnLeft.contentSize.y );
		// The tag becomes the attack index (lane) passed to GamePlayer.OnAttackButtonClicked,
		// matching the 1 and 2 sent by the arrow keys in Update.
		m_btnLeft.userTag = 1;
		m_btnLeft.Clicked    += OnButtonClicked;
		m_btnLeft.nodeOpacity = 0.4f;
		AddChild( m_btnLeft );
		//-------------------------------------------------------------

		m_btnRight = GLUIButton.Create();
		m_btnRight.SetRegularSpriteFrame( GLUIButton.kState_Normal, Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "button_inplay_attack_R_normal");
		m_btnRight.SetRegularSpriteFrame( GLUIButton.kState_Pressed, Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "button_inplay_attack_R_press");
		m_btnRight.SetRegularSpriteFrame( GLUIButton.kState_Disabled, Singleton<TK2DSCManager> .Instance.GetData("SCInplay" ), "button_inplay_attack_R_press");
		m_btnRight.SetAnchor( 1.0f, 0f );
		// With anchor (1, 0) the right edge sits at 1860, mirroring the left button's 60-unit
		// margin.
		m_btnRight.SetPosition( kContentWidth - 60, 50 );
		m_btnRight.SetScale( 400 / m_btnLeft.contentSize.x, 700 / m_btnLeft.contentSize.y );
		m_btnRight.userTag = 2;		
		m_btnRight.Clicked    += OnButtonClicked;
		m_btnRight.nodeOpacity = 0.4f;
		AddChild( m_btnRight );
		//-------------------------------------------------------------		
		
		// 보스 체력바 Layer
		//-------------------------------------------------------------
		if( m_xBossHPBar == null )
		{
			m_xBossHPBar = UILayerBossHPBar.Create();
			m_xBossHPBar.SetPosition(795f, 976f - m_fBannerSize);
			m_xBossHPBar.visible = true;
			AddChild( m_xBossHPBar );
		}
		
		// Notice
		//-------------------------------------------------------------
		m_labelNotice = GLUILabel.Create();
		m_labelNotice.fontSize = 150;
		m_labelNotice.SetPosition(960, 540);
		m_labelNotice.SetAnchor(0.5f,0.5f);
		AddChild( m_labelNotice );

		// Special
		//-------------------------------------------------------------
		m_sprSpecial = GLUISprite.Create();
		m_sprSpecial.SetSpriteFrame( Singleton<TK2DSCManager> .Instance.GetData("SCDGCommon" ), "BG_title_steel");
		m_sprSpecial.visible = false;
		AddChild( m_sprSpecial );

		// Combo
		//-------------------------------------------------------------
		if( m_xCombo == null )
		{
			m_xCombo = UILayerComboLabel.Create();
			m_xCombo.SetPosition(1530, 760 - m_fBannerSize);
			AddChild( m_xCombo );
		}

		// Score
		//-------------------------------------------------------------
		if( m_xScore == null )
		{
			m_xScore = UILayerScore.Create();
			m_xScore.SetAnchor(1, 0.0f);
			m_xScore.SetPosition(1500, 870 - m_fBannerSize);
			AddChild( m_xScore );
		}

		// Stage
		//-------------------------------------------------------------
		if( m_labelStage == null )
		{
			m_labelStage = GLUILabel.Create();
			m_labelStage.fontSize = 70;
			m_labelStage.SetPosition(650, 850);
			m_labelStage.SetAnchor(1.0f,1.0f);
			AddChild( m_labelStage );
		}

		// Special
		//-------------------------------------------------------------
		if( m_xSpecial == null )
		{
			m_xSpecial = UILayerSpecial.Create();
			AddChild( m_xSpecial );
		}

		// Boss Warning
		//-------------------------------------------------------------
		if( m_xWarning == null )
		{
			m_xWarning = UILayerBossWarning.Create();
			AddChild( m_xWarning );
		}
		
		// Continue
		//-------------------------------------------------------------
		if( m_layerContinue == null )
		{
			m_layerContinue = UILayerContinue.Create();
			m_layerContinue.SetPosition(960, 540);
			m_layerContinue.SetAnchor(0.5f, 0.5f);
			m_layerContinue.visible = false;
			// Button 1 declines the continue and ends the game; button 2 starts an ad.
			m_layerContinue.SetButtonEvent( 1, SetVisbleContinueLayer );
			m_layerContinue.SetButtonEvent( 2, OnAdView );
			AddChild( m_layerContinue );
		}

		// Exit Game
		//-------------------------------------------------------------
		if( m_xExitLayer == null )
		{
			m_xExitLayer = UILayerCommonConfirm.Create();
			m_xExitLayer.SetText( Singleton<SpecManager>.Instance.GetText_Value("ui_exitgame_title"), 
			                      Singleton<SpecManager>.Instance.GetText_Value("ui_exitgame_no"),
			                      Singleton<SpecManager>.Instance.GetText_Value("ui_exitgame_yes"));
			m_xExitLayer.SetPosition(960, 540);
			m_xExitLayer.SetAnchor(0.5f, 0.5f);
			// Button 1 resumes a paused game; button 2 returns to the main screen.
			m_xExitLayer.SetButtonEvent(1, OnResumeGame );
			m_xExitLayer.SetButtonEvent(2, OnExitGame );
			m_xExitLayer.visible = false;
			AddChild( m_xExitLayer );
		}
		
		AudioManager.instance.PlayBgm( "bgm_play_1" );
	}
	
	/// <summary>
	/// Resets score, combo, boss visuals, monsters, hero and play data, and hides the controls. It
	/// then shows the selected hero. Input stays off until AppearEnd turns it back on.
	/// </summary>
	public void InitGame( int nMonsterWaveSet )
	{
		m_nWaveStage				= 0;

		m_n64AdViewTickTime			= 0;

		m_xCombo.visible			= false;	
		m_sprBossBG.visible			= false;	
		m_xBossHPBar.visible		= false;	
		// A 1-of-1 gauge draws the boss bar as full for the next boss.
		m_xBossHPBar.SetBossHPGauge(1,1);
		m_xWarning.ResetWarning();
		m_xCombo.OnComboReset();
		m_xScore.ReSetScore();
		m_xExitLayer.visible		= false;

		// 스페셜 쿨 타임 초기화
		// 스페셜 버튼
		MainApp.instance.GamePlayer.tHero.SetSkillCoolTIme();
		m_layerSpecialButton.bSpecialAble = false;
		
		// 모기제거
		MainApp.instance.Game.ClearMonster();
		MainApp.instance.GamePlayer.tHero.ReSetHero();

		m_bstartFlag = false;
		MainApp.instance.Game.bGamePause = false;
		
		MainApp.instance.Game.InitGame(nMonsterWaveSet);

		// Every hero layer is hidden and reinitialised here; OnAppearHero, reached through
		// OnStartButtonClicked below, shows only the selected one.
		for( int i = 0; i < MainApp.instance.GamePlayer.LayerHero.Length; i++)
		{
			if (i == MainApp.instance.GamePlayer.tHero.nHeroSelectLayer)
			{
				MainApp.instance.GamePlayer.LayerHero[i].visible = false;
				MainApp.instance.GamePlayer.LayerHero[i].InitHero();
			}
			else
			{
				MainApp.instance.GamePlayer.LayerHero[i].visible = false;
				MainApp.instance.GamePlayer.LayerHero[i].InitHero();
			}
		}

		m_nWaveIndex		= 0;
		m_nWaveStage		= 0;

		m_btnLeft.visible	= false;
		m_btnRight.visible	= false;
		m_layerSpecialButton.visible = false;
		m_sprBarrier.visible	= false;

		MainApp.instance.GamePlayer.tPlayData.InitStruct();

		OnStartButtonClicked(null, null);
	}
	
	// 플레이 완료시, Score 서버로 
	public void SendPlayEndCommand()
	{
		// The command completes asynchronously; the result popup opens only from the completion
		// handler.
		FTPlayEndCommand xCommand = new FTPlayEndCommand();
		xCommand.Completed += OnPlayEndCommand_Completed;
		xCommand.Send();
	}
	
	private void OnPlayEndCommand_Completed(object sender, EventArgs e)
	{
		// Any strSuccess other than the exact string "true" leaves the screen as it is, with no
		// result popup.
		FTPlayEndCommand xCommand 		= (FTPlayEndCommand)sender;
		FTPlayEndResponse xPlayEndData 	= xCommand.response as FTPlayEndResponse;
		if (xPlayEndData.strSuccess == "true")
		{
			// 결과창으로 넘김
			UIResult xResult = UIResult.Create();
			xResult.InitResult(xPlayEndData.nCurrentScore);
			xResult.Open();
		}
		else
		{
		}
	}

	// Start 버튼
	//------------------------------------------------
	private void OnStartButtonClicked(object sender, EventArgs e)
	{
		OnAppearHero();
	}
	
	/// <summary>
	/// Completes the start sequence: moves wave stage 0 to 1 so Update begins spawning, starts the
	/// game clock, sets hero HP to 3, and re-enables the buttons and combo display.
	/// </summary>
	public void AppearEnd()
	{
		MainApp.instance.GamePlayer.AppearEnd();

		if( m_nWaveStage == 0 )
		{
			m_nWaveStage = 1 ;
		}

		MainApp.instance.Game.StartGame();

		MainApp.instance.GamePlayer.tHero.nHP = 3;

		MainApp.instance.GamePlayer.tHero.SetSkillCoolTIme();
		m_btnLeft.visible	= true;
		m_btnRight.visible	= true;
		m_layerSpecialButton.visible = true;
		m_bstartFlag		= true;
		m_xCombo.visible	= true;
		m_btnLeft.touchEnabled			= true;
		m_btnRight.touchEnabled			= true;

		AudioManager.instance.PlaySfx( "hero_sound_appear" );
	}

	/// <summary>
	/// Only the layer whose index equals nHeroSelectLayer is made visible.
	/// </summary>
	private void OnAppearHero()
	{
		MainApp.instance.GamePlayer.AppearHero();
		
		for( int i = 0; i < MainApp.instance.GamePlayer.LayerHero.Length; i++)
		{
			if( i == MainApp.instance.GamePlayer.tHero.nHeroSelectLayer )
			{
				MainApp.instance.GamePlayer.LayerHero[i].visible = true;
			}
		}
	}

	/// <summary>
	/// Resolves one attack on lane nAttackIndex. Monsters of pattern type 5 are skipped. A monster
	/// counts as hit when it is on that lane and its distance from the hero is below its hit size
	/// plus the hero's attack range. For example, a hero at x 960 and a monster at 1100 with hit
	/// size 80 and range 100 give 140 &lt; 180, which is a hit.
	/// </summary>
	public void OnHeroAttackProcess( int nAttackIndex )
	{
		int nCatchMonsterCount = 0;
		int nTotalScore	= 0;
		string strResult = string.Empty;

		int nCatchMonsterTypeID = 0;

		// 일정 사거리 안에 들어 온 몬스터 수만큼
		if (MainApp.instance.Game.slistMonster.Count > 0)
		{
			for (int i = 0; i < MainApp.instance.Game.slistMonster.Count; i++)
			{

				
				if (MainApp.instance.Game.slistMonster.Values[i].specMonster.nMonsterPattenType != 5)
				{
					if( MainApp.instance.Game.slistMonster.Values[i].layerMonster.nMovingType == nAttackIndex )						
					{
						
						if ((Math.Abs (MainApp.instance.GamePlayer.LayerHero[0].position.x - MainApp.instance.Game.slistMonster.Values[i].layerMonster.position.x ) 
						     < (MainApp.instance.Game.slistMonster.Values[i].nHitSize + MainApp.instance.GamePlayer.GetAttackrangeSize())))
						{
							nCatchMonsterTypeID = MainApp.instance.Game.slistMonster.Values[i].specMonster.nMonsterType;
							// Score is added for every hit, whether or not the hit kills.
							nTotalScore += MainApp.instance.Game.slistMonster.Values[i].nScore;
							// The loop index is passed in; a result other than -1 marks a kill.
							int nMinusMonster = MainApp.instance.Game.slistMonster.Values[i].BeHitMonster(i);
							if( nMinusMonster != -1 )
							{	// 몬스터를 잡았을 경우
								// Steps the index back so the monster that moves into slot i is
								// still checked. This holds only if a kill removes the monster
								// from slistMonster.
								i --;
								// Builds a list of killed monster types such as "3;5;" for the
								// play data.
								strResult = string.Format( "{0}{1};", strResult, nCatchMonsterTypeID );
							}
							
							nCatchMonsterCount ++;
						}
					}
				}
			}
		}
		
		// 아무도 못잡았으면
		if (nCatchMonsterCount == 0)
		{
			MainApp.instance.GamePlayer.RunMissAnimation();
			m_btnLeft.touchEnabled		= false;
			m_btnRight.touchEnabled		= false;
			
			// 콤보 감소
			m_xCombo.OnComboReset();
		}
		else
		{
			AudioManager.instance.PlaySfx( "snd_monkey_attack_1" );
			
			// 콤보
			m_xCombo.OnAddCombo(nCatchMonsterCount);
			
			// 스코어 
			m_xScore.OnAddScore(nTotalScore * m_xCombo.GetCombo() );

			MainApp.instance.GamePlayer.tPlayData.AddPlayData( m_xScore.GetCurrentScore(),
			                                                   m_xCombo.GetCombo(),
			                                                   strResult );
		}		
	}
	
	/// <summary>
	/// Only stops Update's play section; the pause flag and the visible UI are left unchanged.
	/// </summary>
	public void StopGame()
	{
		m_bstartFlag = false;
	}
	/// <summary>
	/// 계속하기 
	/// </summary>
	public void ContinueGame()
	{
		// A continue is offered only on the first death (nReviveCount 0) and only when an ad is
		// ready. Otherwise the game ends at once.
		if( MainApp.instance.GamePlayer.tHero.nReviveCount == 0 && UnityEngine.Advertisements.Advertisement.isReady() == true)
		{ 			// 광고가 돌아가고 있고, 처음으로 죽었을 경우에 한정에서만
			MainApp.instance.Game.bGamePause = true;
			m_layerContinue.visible = true;
			m_strAdResult = string.Empty;
			m_layerSpecialButton.visible = false;

			// Monsters are hidden rather than removed, so Update can show them again after a
			// revive.
			m_n64AdViewTickTime = MainApp.instance.GamePlayer.GetTickTime();			
			// 모기 스톱 -------------------------------------
			for(int i = 0; i < MainApp.instance.Game.slistMonster.Count; i++)			
				MainApp.instance.Game.slistMonster.Values[i].layerMonster.visible = false;
			// ---------------------------------------
		}
		else
		{
			EndGameTimer();
		}
	}

	/// <summary>
	/// Timer callback scheduled by EndGameTimer. It resets all UI and hero state, clears the
	/// monsters, and then sends the play-end command.
	/// </summary>
	public void EndGame( GLTimer xTimer  )
	{
		m_nWaveStage				= 0;
		m_n64AdViewTickTime			= 0;
		m_btnLeft.visible			= false;
		m_btnRight.visible			= false;
		m_layerSpecialButton.visible= false;
		m_xCombo.visible			= false;	
		m_sprBossBG.visible			= false;	
		m_xBossHPBar.visible		= false;
		m_xWarning.ResetWarning();
		m_xCombo.OnComboReset();
		m_xScore.ReSetScore();
		MainApp.instance.Game.ClearMonster();
		MainApp.instance.GamePlayer.tHero.ReSetHero();
		AudioManager.instance.PlayBgm("snd_monkey_death_1");
		SendPlayEndCommand();
	}

	/// <summary>
	/// Stops play, hides monsters and the barrier, and plays the end effects. It then schedules
	/// EndGame through a GLTimer created with 3 and 1.
	/// </summary>
	public void EndGameTimer()
	{
		m_bstartFlag				= false;
		m_layerContinue.visible		= false;
		m_sprBarrier.visible		= false;

		// 모기 스톱 -------------------------------------
		for(int i = 0; i < MainApp.instance.Game.slistMonster.Count; i++)			
			MainApp.instance.Game.slistMonster.Values[i].layerMonster.visible = false;
		// ---------------------------------------
		
		List< Spec_Effect > listEffect = Singleton<SpecManager>.Instance.Get_Monster_Effect_List(0,5);
		AudioManager.instance.PlaySfx("snd_monkey_laugh_1");
		if( listEffect != null )
		{
			for(int i = 0; i < listEffect.Count; i++)
			{
				// World-type effect coordinates are offset by this popup's position, the screen
				// centre; other types are used as given.
				if( listEffect[i].nType == (int)Contants.eEffectType.World )
				{
					Vector2 pos = new Vector2( listEffect[i].nX + this.position.x , listEffect[i].nY + this.position.y );
					Singleton<DGFXManager>.Instance.PalyFX( listEffect[i].strPrefabName, pos );
				}
				else
				{
					Vector2 pos = new Vector2( listEffect[i].nX , listEffect[i].nY );
					Singleton<DGFXManager>.Instance.PalyFX( listEffect[i].strPrefabName, pos );
				}
			}
		}
		// ---------------------------------------

		GLTimer xTimer = GLTimer.Create(EndGame, 3, 1 );
		this.RunAction( xTimer );
	}

	/// <summary>
	/// Update calls this every frame while Game.bLastStage is set, but it acts only once all
	/// monsters are cleared. Clearing m_bstartFlag then stops those calls, so the play-end command
	/// is sent once.
	/// </summary>
	public void ClearGame()
	{
		if( MainApp.instance.Game.IsClearMonster() == true )
		{
			m_nWaveStage				= 0;
			m_bstartFlag				= false;
			m_btnLeft.visible			= false;
			m_btnRight.visible			= false;
			m_layerSpecialButton.visible= false;
			m_xCombo.visible			= false;	
			m_sprBossBG.visible			= false;	
			m_xBossHPBar.visible		= false;	
			m_xWarning.ResetWarning();
			m_xCombo.OnComboReset();
			m_xScore.ReSetScore();

			MainApp.instance.GamePlayer.tHero.ReSetHero();
			SendPlayEndCommand();
		}
	}

	/// <summary>
	/// Copies the game's newer wave stage so Update's spawn branch runs again, restarts the stage
	/// clock, and removes the boss visuals and boss music.
	/// </summary>
	public void SetNextStage()
	{
		m_nWaveStage = MainApp.instance.Game.GetWaveStage();

		MainApp.instance.Game.SetStartTime();

		m_sprBossBG.visible			= false;	
		m_xBossHPBar.visible		= false;	
		AudioManager.instance.PlayBgm( "bgm_play_1" );
		m_xBossHPBar.SetBossHPGauge(1,1);
	}

	/// <summary>
	/// 특수스킬
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	private void OnSpecialButtonClicked(object sender, EventArgs e)
	{
		if( MainApp.instance.GamePlayer.tHero.nHP <= 0 )
			return;

		m_btnLeft.touchEnabled		= false;
		m_btnRight.touchEnabled		= false;
		m_layerSpecialButton.touchEnabled	= false;
		m_layerSpecialButton.bSpecialStart	= true;
		MainApp.instance.GamePlayer.UseSpecialSkill();
		MainApp.instance.GamePlayer.tHero.SetSkillCoolTIme();
		// State 15 makes OnHitUser ignore hits and makes Update show the barrier and call
		// GodModeCheck.
		MainApp.instance.GamePlayer.tHero.nUserState			= 15;
		// Adds 1,000,000,000 ticks, 100 times the 10,000,000-tick interval Update treats as one
		// second. OnSpecialEnd replaces this with a shorter window.
		MainApp.instance.GamePlayer.tHero.n64UserGodTime		= MainApp.instance.GamePlayer.GetTickTime() + 1000000000;
	}

	public void SpecialOn()
	{
		m_xSpecial.StartSpecial();
	}

	/// <summary>
	/// Ends the special: unlocks input and kills all monsters at once. Clearing bSpecialAble lets
	/// Update's cooldown branch run again.
	/// </summary>
	public void OnSpecialEnd()
	{
		m_btnLeft.touchEnabled		= true;
		m_btnRight.touchEnabled		= true;
		m_layerSpecialButton.bSpecialAble		= false;
		m_layerSpecialButton.bSpecialStart		= false;
		m_layerSpecialButton.touchEnabled	= true;
		
		int nCatchMonster = MainApp.instance.Game.AllKillMonster();
		
		m_xCombo.OnAddCombo(nCatchMonster);
		// Here each kill is worth 1 point times the combo; 4 kills at a resulting combo of 10 add
		// 40.
		m_xScore.OnAddScore(nCatchMonster * m_xCombo.GetCombo() );
		MainApp.instance.GamePlayer.tPlayData.AddPlayData( m_xScore.GetCurrentScore(),
		                                                   m_xCombo.GetCombo(),
		                                                   MainApp.instance.Game.strAllKillResult );

		MainApp.instance.GamePlayer.tHero.nUserState			= 15;
		// Keeps the hero invulnerable for 10,000,000 more ticks, one of Update's FPS intervals.
		MainApp.instance.GamePlayer.tHero.n64UserGodTime		= MainApp.instance.GamePlayer.GetTickTime() + 10000000;
	}

	public void OnHitUser( )
	{	// 히트 당했을 경우
		if( MainApp.instance.GamePlayer.tHero.nUserState != 15)	// 스페셜 중이 아닐 경우에만 작동되도록
		{
			MainApp.instance.GamePlayer.BeHitHero();

			SetReSetCombo();
		}
	}

	/// <summary>
	/// Places a summoned monster at the given X. Its Y is 262 plus its regen height for moving
	/// types 1 and 2; other types keep their default position.
	/// </summary>
	public void CreateSommonMonster( int nMonsterID, int nMovingType, float fPositionX, int nScore)
	{
		STRUCT_Monster xMonter = MainApp.instance.Game.CreateSummonMonster(nMonsterID, nMovingType, nScore);
		
		if( xMonter.GetMovingType() == 2)
		{
			xMonter.layerMonster.SetPosition(fPositionX, 262f + xMonter.nRegenHeight );
		}
		else if( xMonter.GetMovingType() == 1 )
		{
			xMonter.layerMonster.SetPosition(fPositionX, 262f + xMonter.nRegenHeight );
		}
		xMonter.layerMonster.SetAnchor(0.5f,0.0f);
		
		AddChild( xMonter.layerMonster );
		
		m_nWaveIndex++;
	}

	
	/// <summary>
	/// Does nothing when no ad is ready. The result arrives later through OnSetADResult, and Update
	/// polls it.
	/// </summary>
	private void OnAdView(object sender, System.EventArgs e)
	{
		if (UnityEngine.Advertisements.Advertisement.isReady() == true)
		{
			m_xShow = new UnityEngine.Advertisements.ShowOptions();
			m_xShow.resultCallback += OnSetADResult;

			UnityEngine.Advertisements.Advertisement.Show(null, m_xShow);
			m_bStartShowing = true;
		}
		
	}

	/// <summary>
	/// Declining the continue shows the special button again and runs the normal end sequence.
	/// </summary>
	private void SetVisbleContinueLayer(object sender, System.EventArgs e)
	{
		m_layerContinue.visible = false;
		m_layerSpecialButton.visible = true;
		EndGameTimer();
	}
	
	private void OnSetADResult(UnityEngine.Advertisements.ShowResult e)
	{
		// Stores the ShowResult name; only "Finished" is acted on. Other results leave the
		// continue layer open with the game paused.
		m_strAdResult = e.ToString();
	}

	/// <summary>
	/// Also called directly from Update for the back and up-arrow keys. It acts only after a wave
	/// has started (n64WaveStartTime not 0) and only on a pause. The recorded pause tick is what
	/// OnResumeGame subtracts.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus)
	{
		DGDEFINE.LOG("Pause");		
		if( MainApp.instance.Game.n64WaveStartTime != 0 && pauseStatus == true )
		{
			MainApp.instance.Game.n64WavePauseTime = MainApp.instance.GamePlayer.GetTickTime();
			
			m_bstartFlag	= false;
			MainApp.instance.Game.bGamePause		= true;
			
			m_xExitLayer.visible 		= true;
			m_layerSpecialButton.visible = false;
			
			m_btnLeft.visible		= false;
			m_btnRight.visible		= false;
			m_layerSpecialButton.visible	= false;
			
			for(int i = 0; i < MainApp.instance.Game.slistMonster.Count; i++)			
				MainApp.instance.Game.slistMonster.Values[i].layerMonster.visible = false;
		}
	}

	public void Update()
	{
		// Seeds the FPS reference tick on the first frame.
		if( m_n64OldTick == 0 ) m_n64OldTick = MainApp.instance.GamePlayer.GetTickTime();

		m_nTempFPS++;
		if( MainApp.instance.GamePlayer.GetTickTime() - m_n64OldTick > 10000000 ) // 프레임 1초 정지시
		{
			if( MainApp.instance.Game.GetFPS() != m_nTempFPS )
				MainApp.instance.Game.SetFPS( m_nTempFPS ) ;
			m_nTempFPS = 0;
			m_n64OldTick = MainApp.instance.GamePlayer.GetTickTime();
		}

		// Nothing else runs until a nonzero FPS has been reported.
		if( MainApp.instance.Game.GetFPS() == 0 ) return;

		/** 광고 보기에 의한 Revive 시작 */
		if( m_strAdResult != string.Empty && m_strAdResult == "Finished" )
		{ // 애드 보기 완료
			// Setting nReviveCount to 1 stops ContinueGame from offering a second ad.
			MainApp.instance.GamePlayer.tHero.nReviveCount = 1;
			MainApp.instance.GamePlayer.tHero.nHP = MainApp.instance.GamePlayer.tHero.nHP+1;
			MainApp.instance.GamePlayer.ReviveHero();

			// 모기 재개 -------------------------------------
			for(int i = 0; i < MainApp.instance.Game.slistMonster.Count; i++)
				MainApp.instance.Game.slistMonster.Values[i].layerMonster.visible = true;
			// ---------------------------------------
			
			m_layerContinue.visible = false;
			m_strAdResult	= string.Empty;
			m_xExitLayer.visible	= false;
			
			m_bstartFlag		= true;
			m_btnLeft.visible	= true;
			m_btnRight.visible	= true;
			m_layerSpecialButton.visible = true;

			AudioManager.instance.PlaySfx("snd_monkey_revival_1");

			Debug.Log("광고보기 완료 ");
			// Time spent in the ad is added to the skill cooldown and the game's tick bookkeeping,
			// so wave timing resumes where it stopped.
			long n64GapTime = MainApp.instance.GamePlayer.GetTickTime() - m_n64AdViewTickTime;
			MainApp.instance.GamePlayer.tHero.AddGapSkillCoolTime( n64GapTime );
			MainApp.instance.Game.SetAddGapTickTime( n64GapTime );
			
			m_bstartFlag		= true;
			MainApp.instance.Game.bGamePause = false;
			
			MainApp.instance.GamePlayer.LayerHero[MainApp.instance.GamePlayer.tHero.nHeroSelectLayer].visible = true;
			// 리스타트시에는 공격금지
			m_btnLeft.touchEnabled			= false;
			m_btnRight.touchEnabled			= false;

			// 광고보기 후 즉시 무적 시행 
			m_layerSpecialButton.bSpecialAble		= false;
			MainApp.instance.GamePlayer.UseSpecialSkill();
			MainApp.instance.GamePlayer.tHero.nUserState			= 15;
			MainApp.instance.GamePlayer.tHero.n64UserGodTime		= MainApp.instance.GamePlayer.GetTickTime() + 1000000000;	// 모두 잡을 때까지
		}

		if( MainApp.instance.Game.bGamePause == true ) return;

		if (m_bstartFlag == true )
		{
			// 뒤로 가기키
			//-------------------------------------------------------------
			if( Application.platform.Equals(RuntimePlatform.Android) )
			{
				if( Input.GetKeyUp(KeyCode.Escape) )
				{
					OnApplicationPause(true);
				}
			}

			// 무적모드
			//-------------------------------------------------------------
			if( MainApp.instance.GamePlayer.tHero.nUserState == 15 )
			{
				if (m_sprBarrier.visible == false )
				{
					m_sprBarrier.visible = true;
				}
				MainApp.instance.GamePlayer.GodModeCheck();
			}
			else
			{
				if( m_sprBarrier.visible == true)
				{
					m_sprBarrier.visible = false;
				}
			}

			// 공격 블록 체크 - DELAY 검사
			if( m_btnLeft.touchEnabled == false  && MainApp.instance.GamePlayer.tHero.bAttackAbleFlag == false 
			   && MainApp.instance.GamePlayer.GetTickTime() >= MainApp.instance.GamePlayer.tHero.n64AttackAbleTime 
			   && MainApp.instance.GamePlayer.LayerHero[MainApp.instance.GamePlayer.tHero.nHeroSelectLayer].GetGeroState() != (int)Contants.eHeroAnimationState.SKILL)
			{
				MainApp.instance.GamePlayer.tHero.bAttackAbleFlag = true;
				MainApp.instance.GamePlayer.RunIdleAnimation();
				m_btnLeft.touchEnabled			= true;
				m_btnRight.touchEnabled			= true;
			}

			// 스페셜키
			if( Input.GetKeyUp(KeyCode.UpArrow) )
			{
				OnApplicationPause(true);
			}

			// The else-if chain handles at most one of left, right or down per frame; left and
			// right send the same indices as the button tags.
			if( Input.GetKeyUp(KeyCode.LeftArrow) )
			{
				if( m_btnLeft.touchEnabled == true )
				{
					MainApp.instance.GamePlayer.OnAttackButtonClicked(1);
				}
			}
			else if( Input.GetKeyUp(KeyCode.RightArrow) )
			{
				if( m_btnRight.touchEnabled == true )
				{
					MainApp.instance.GamePlayer.OnAttackButtonClicked(2);
				}
			}
			else if( Input.GetKeyUp(KeyCode.DownArrow) )
			{
				if( m_layerSpecialButton.bSpecialAble == true )
				{
					// The down arrow also requires the cooldown end tick to have passed.
					if( MainApp.instance.GamePlayer.GetTickTime() > (MainApp.instance.GamePlayer.tHero.GetSkillCoolTime() ) )
					{
						OnSpecialButtonClicked(null, null);
					}
				}
			}
			//-------------------------------------------------------------

			if( m_nWaveStage == 0 ) 
			{
			}
			else if( m_nWaveStage == MainApp.instance.Game.GetWaveStage() )
			{
				// A value of 0 or more is the ID of a monster due to spawn now.
				int nWaveMonsterID = MainApp.instance.Game.IsMonsterCreate();
				
				if( MainApp.instance.Game.bLastStage == true )
				{
					ClearGame();
				}
				
				//몬스터 생성 
				if( nWaveMonsterID >= 0 )
				{
					// 60 Hz using - Normal Monster Create position
                    float fAddX = 500f;
					STRUCT_Monster xMonter = MainApp.instance.Game.CreateMonster( nWaveMonsterID );

					
					// 보스 몬스터일때
					if( xMonter.specMonster.nMonsterGrade == 2)
					{
						m_sprBossBG.visible	= true;
						m_xBossHPBar.visible = true;
						m_xWarning.StartWarning();
						AudioManager.instance.PlayBgm("bgm_boss_1");
						AudioManager.instance.PlaySfx("monster_sound_warning_1");

                        // A boss's offset comes from its move speed; a speed of 120 gives (120 /
                        // 60) * 300 = 600.
                        fAddX = (xMonter.specMonster.nMonsterMoveSpeed /60 ) * 300f ;
					}
					
					// Moving type 2 spawns to the right of its default X and type 1 to the left;
					// pattern type 7 is made to appear immediately.
					if( xMonter.GetMovingType() == 2)
					{						
						xMonter.layerMonster.SetPosition(xMonter.layerMonster.GetDefaultPositionX() + fAddX, 262f + xMonter.nRegenHeight );

						if( xMonter.specMonster.nMonsterPattenType == 7 )
						{	// 말하는 타입은 바로 발현되도록
							xMonter.layerMonster.OnAppearMonster();
						}
						
					}
					else if( xMonter.GetMovingType() == 1 )
					{
						xMonter.layerMonster.SetPosition(xMonter.layerMonster.GetDefaultPositionX() - fAddX, 262f + xMonter.nRegenHeight );
						
						if( xMonter.specMonster.nMonsterPattenType == 7 )
						{	// 말하는 타입은 바로 발현되도록
							xMonter.layerMonster.OnAppearMonster();
						}
					}

					xMonter.layerMonster.SetAnchor(0.5f,0.0f);
					
					AddChild( xMonter.layerMonster );
					
					m_nWaveIndex++;
				}
			}			
			else if( m_nWaveStage < MainApp.instance.Game.GetWaveStage() )
			{
				if( MainApp.instance.Game.IsClearMonster() == true )
				{
					// 0 means the wait is not armed. The first clear frame sets it to 20,000,000
					// ticks ahead, two of Update's one-second intervals, and the stage advances
					// once that passes.
					if( MainApp.instance.Game.m_n64NextStageWaitTime == 0 )
					{
						MainApp.instance.Game.m_n64NextStageWaitTime = MainApp.instance.GamePlayer.GetTickTime() + 20000000;						
					}
					else if( MainApp.instance.Game.m_n64NextStageWaitTime <= MainApp.instance.GamePlayer.GetTickTime() )
					{
						MainApp.instance.Game.m_n64NextStageWaitTime = 0;
						SetNextStage();
					}					
				}
			}			
			
			// 몬스터가 공격영역에 왔는지 체크
			// 70 Hz using
			// 1 : 노멀공격 2 : 스킬 공격
			if(MainApp.instance.Game.slistMonster.Count > 0)
			{
				for(int i = 0; i < MainApp.instance.Game.slistMonster.Count; i++)
				{
					// State 1 monsters start an attack and state 30 monsters a skill once within
					// range plus the hero's hit size. This test uses <=, while the hero's own
					// attack uses <.
					if( MainApp.instance.Game.slistMonster.Values[i].layerMonster.GetMonsterState() == 1 )
					{
						if( Math.Abs( MainApp.instance.GamePlayer.LayerHero[0].position.x - MainApp.instance.Game.slistMonster.Values[i].layerMonster.position.x ) 
						            <= ( MainApp.instance.Game.slistMonster.Values[i].nAttackRange + MainApp.instance.GamePlayer.GetHitSize())  )
						{
							MainApp.instance.Game.slistMonster.Values[i].layerMonster.AttackAniRun();
						}
					}
					else if( MainApp.instance.Game.slistMonster.Values[i].layerMonster.GetMonsterState() == 30 )
					{	// 스킬 사용제한
						if( Math.Abs( MainApp.instance.GamePlayer.LayerHero[0].position.x - MainApp.instance.Game.slistMonster.Values[i].layerMonster.position.x ) 
						           	<= MainApp.instance.Game.slistMonster.Values[i].nSkillRange + MainApp.instance.GamePlayer.GetHitSize() )
						{
							MainApp.instance.Game.slistMonster.Values[i].layerMonster.SkillAniRun();
						}
					}
				}
			}

			if( m_layerSpecialButton.bSpecialAble == false )
			{
				// Once the cooldown end tick passes, the special becomes available and the mask is
				// no longer moved.
				if( MainApp.instance.GamePlayer.GetTickTime() > MainApp.instance.GamePlayer.tHero.GetSkillCoolTime())
				{					
					m_layerSpecialButton.bSpecialAble = true;
				}
				else
				{	// 마스킹
					
					int nMax			= MainApp.instance.GamePlayer.tHero.SpecHero[MainApp.instance.GamePlayer.tHero.nHeroSelectLayer].nHeroSkillCoolTime;
					// Whole seconds of cooldown left, from integer division by 10,000,000 ticks.
					long n64Gap			= ( MainApp.instance.GamePlayer.tHero.GetSkillCoolTime() - MainApp.instance.GamePlayer.GetTickTime() ) / 10000000;
					// Slides the mask over 192 units as the cooldown runs. With nMax 30 and 10
					// seconds left, the offset is 20 * 6.4 = 128, so the mask's Y is 225.
					float fMaskOffsetY	= (nMax - n64Gap) * (192f / nMax);
					MainApp.instance.xMaskLayer.transform.position = new Vector3(962f, 97.0f + fMaskOffsetY , -1f);	// 버튼 사이즈 자동변경
				}
			}
		}
	}
	
	/// <summary>
	/// Shifts cooldown and wave timers by the time since the pause was recorded, then restores the
	/// controls and monsters.
	/// </summary>
	public void OnResumeGame(object sender, System.EventArgs e)
	{
		m_xExitLayer.visible 		= false;

		long n64GapTime = MainApp.instance.GamePlayer.GetTickTime() - MainApp.instance.Game.n64WavePauseTime;

		MainApp.instance.GamePlayer.tHero.AddGapSkillCoolTime( n64GapTime );
		MainApp.instance.Game.SetAddGapTickTime( n64GapTime );

		m_bstartFlag			= true;
		m_btnLeft.visible		= true;
		m_btnRight.visible		= true;
		m_layerSpecialButton.visible	= true;
		
		MainApp.instance.Game.bGamePause		= false;

		for(int i = 0; i < MainApp.instance.Game.slistMonster.Count; i++)
			MainApp.instance.Game.slistMonster.Values[i].layerMonster.visible = true;
	}
	
	public void OnExitGame(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenMain();
	}

	/// 콤보 리셋
	public void SetReSetCombo()
	{
		m_xCombo.OnComboReset();
	}

	/// <summary>
	/// Sets the boss HPBar.
	/// </summary>
	/// <param name="nMaxHP">N max H.</param>
	/// <param name="nCurrentHP">N current H.</param>
	public void SetBossHPBar( int nMaxHP, int nCurrentHP )
	{
		m_xBossHPBar.SetBossHPGauge(nMaxHP, nCurrentHP);
	}

	/// <summary>
	/// The sender's userTag (1 left, 2 right) is used as the attack index.
	/// </summary>
	private void OnButtonClicked(object sender, System.EventArgs e)
	{
		if( sender is GLUIButton )
		{
			GLUIButton xButton = sender as GLUIButton;
			int nIndex = xButton.userTag;			
			MainApp.instance.GamePlayer.OnAttackButtonClicked(nIndex);
		}
	}

	private void OnMissButtonEvent( GLTimer xTimer)
	{
		m_btnLeft.touchEnabled		= true;
		m_btnRight.touchEnabled		= true;		
		
		m_btnLeft.text			= "LEFT";
		m_btnRight.text			= "RIGHT";
	}

	private void OnMonsterTimerFinish(System.Object sender, System.EventArgs e)
	{
	}	
	
	private void OnExitButton_Clicked(object sender, System.EventArgs e)
	{
		UnityEngine.Application.Quit();
	}

	/// <summary>
	/// Instances come from GLUtil.CreateComponent instead of being constructed directly.
	/// </summary>
	public static UIGame Create()
	{
        return GLUtil.CreateComponent<UIGame>();
	}
}
