/*
 * Plays the hero's sprite poses in a battle layer and shows at most one pose at a time. Each pose
 * has its own sprite, clip and player: appear, idle, hit, death, skill, skill end, three attacks
 * and three misses. OnAwake creates the sprites and empty clips, CreateHero fills the clips with
 * frames from a Spec_Hero and wires the Finished handlers, and each Run method sets m_nHeroState
 * and calls OnRunAnimation. OnRunAnimation stops and hides every pose, then starts the one for the
 * state. Finished handlers and Update move the state on or call back into the parent UIGame.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerAnimationHero : GLUILayer
{
	/// <summary>
	/// Each pose is a triple: a GLSpriteAnimation holding the frames, fps and loop count, a
	/// GLSpriteAnimate player built from it in CreateHero, and the GLUISprite it draws onto. Player
	/// fields stay null until CreateHero, and that null is the test for whether a clip has been
	/// built yet.
	/// </summary>
	GLSpriteAnimation m_animationAppear;
	GLSpriteAnimate m_aniAppear;
	GLUISprite m_sprAppearAnimateTarget;

	GLSpriteAnimation m_animationIdle;
	GLSpriteAnimate	m_aniIdle;
	GLUISprite  m_sprIdleAnimateTarget;

	int m_nAttackNumber;
	/// <summary>
	/// The attack and miss arrays have three entries each, one per combo step; entry m_nHeroCombo -
	/// 1 is the one played.
	/// </summary>
	GLSpriteAnimation[] m_animationAttack;
	GLSpriteAnimate[] m_aniAttack;
	GLUISprite[] m_sprAttackAnimateTarget;

	GLSpriteAnimation m_animationBehit;
	GLSpriteAnimate m_aniBehit;
	GLUISprite  m_sprBehitAnimateTarget;

	GLSpriteAnimation m_animationDeath;
	GLSpriteAnimate m_aniDeath;
	GLUISprite  m_sprDeathAnimateTarget;

	GLSpriteAnimation[] m_animationMiss;
	GLSpriteAnimate[] m_aniMiss;
	GLUISprite[] m_sprMissAnimateTarget;

	GLSpriteAnimation m_animationSpecial;
	GLSpriteAnimate	m_aniSpecial;
	GLUISprite  m_sprSpecialAnimateTarget;

	GLSpriteAnimation m_animationSpecialEnd;
	GLSpriteAnimate	m_aniSpecialEnd;
	GLUISprite  m_sprSpecialEndAnimateTarget;
	int m_nSetEffectScalePercent;

	/// <summary>
	/// Current pose as an int of Contants.eHeroAnimationState. OnRunAnimation branches on it, and
	/// Update reads it for the appear and skill cases.
	/// </summary>
	int m_nHeroState;
	int m_nFighterView;
	/// <summary>
	/// Facing side, 1 or 2. It starts at 1, and AttackAniRun toggles it whenever the attack index
	/// differs from it.
	/// </summary>
	int m_nHeroPosition;
	/// <summary>
	/// Combo step 1 to 3 while attacking, and 0 after RunIdleAnimation; with 0 no attack or miss
	/// entry matches in OnRunAnimation.
	/// </summary>
	int m_nHeroCombo;
	/// <summary>
	/// Starts hidden and is only given text here (the motion count, Miss); nothing here makes it
	/// visible.
	/// </summary>
	GLUILabel m_labelTempComboLabel;
	public int nHeroCombo {
		get {
			return m_nHeroCombo;
		}
	}
	/// <summary>
	/// Creates each sprite target and empty clip; frames are added later by CreateHero. The null
	/// checks stop an existing object from being created a second time.
	/// </summary>
	protected override void OnAwake() {
		base.OnAwake ();

		m_nHeroState = 0;
		SetContentSize (1f, 1f);
		m_nFighterView = 0;

		m_nHeroCombo = 0;
		m_nHeroPosition = 1;
		m_nAttackNumber = 0;
		m_nSetEffectScalePercent = 0;

		if (m_sprIdleAnimateTarget == null) {
			m_sprIdleAnimateTarget = GLUISprite.Create();
			// A 180 degree turn about Y mirrors the sprite horizontally. Every pose sprite starts
			// mirrored the same way, and SetRotate turns them again.
			m_sprIdleAnimateTarget.transform.Rotate(new Vector3( 0,180,0 ));
			m_sprIdleAnimateTarget.SetAnchor(0.5f,0f);
			AddChild(m_sprIdleAnimateTarget);
		}

		if (m_animationIdle == null) {
			m_animationIdle = new GLSpriteAnimation();
			m_animationIdle.loopCount = 0;
		}

		if (m_sprBehitAnimateTarget == null) {
			m_sprBehitAnimateTarget = GLUISprite.Create ();
			m_sprBehitAnimateTarget.transform.Rotate (new Vector3 (0, 180, 0));
			m_sprBehitAnimateTarget.SetAnchor (0.5f, 0f);
			AddChild (m_sprBehitAnimateTarget);
		}
		if (m_animationBehit == null) {
			m_animationBehit = new GLSpriteAnimation ();
			// Hit, death, skill, skill end and the attacks use loop count 1, and the ones whose
			// end moves the state on get a Finished handler in CreateHero.
			m_animationBehit.loopCount = 1;
		}

		if (m_sprAppearAnimateTarget == null) {
			m_sprAppearAnimateTarget = GLUISprite.Create ();
			m_sprAppearAnimateTarget.transform.Rotate (new Vector3 (0, 180, 0));
			m_sprAppearAnimateTarget.SetAnchor (0.5f, 0f);
			AddChild (m_sprAppearAnimateTarget);
		}
		if (m_animationAppear == null) {
			m_animationAppear = new GLSpriteAnimation ();
			m_animationAppear.loopCount = 0;
		}

		if (m_sprDeathAnimateTarget == null) {
			m_sprDeathAnimateTarget = GLUISprite.Create ();
			m_sprDeathAnimateTarget.transform.Rotate (new Vector3 (0, 180, 0));
			m_sprDeathAnimateTarget.SetAnchor (0.5f, 0f);
			AddChild (m_sprDeathAnimateTarget);
		}
		if (m_animationDeath == null) {
			m_animationDeath = new GLSpriteAnimation ();
			m_animationDeath.loopCount = 1;
		}

		if (m_sprSpecialAnimateTarget == null) {
			m_sprSpecialAnimateTarget = GLUISprite.Create ();
			m_sprSpecialAnimateTarget.transform.Rotate (new Vector3 (0, 180, 0));
			m_sprSpecialAnimateTarget.SetAnchor (0.5f, 0f);
			AddChild (m_sprSpecialAnimateTarget);
		}
		if (m_animationSpecial == null) {
			m_animationSpecial = new GLSpriteAnimation ();
			m_animationSpecial.loopCount = 1;
		}

		if (m_sprSpecialEndAnimateTarget == null) {
			m_sprSpecialEndAnimateTarget = GLUISprite.Create ();
			m_sprSpecialEndAnimateTarget.transform.Rotate (new Vector3 (0, 180, 0));
			m_sprSpecialEndAnimateTarget.SetAnchor (0.5f, 0f);
			// Only the skill-end sprite gets its own scale, 8 on both axes, on top of the layer
			// scale set in CreateHero.
			m_sprSpecialEndAnimateTarget.SetScale(8.0f,8.0f);
			AddChild (m_sprSpecialEndAnimateTarget);
		}
		if (m_animationSpecialEnd == null) {
			m_animationSpecialEnd = new GLSpriteAnimation ();
			m_animationSpecialEnd.loopCount = 1;
		}

		// 攻撃
		m_animationAttack = new GLSpriteAnimation[3];
		m_sprAttackAnimateTarget = new GLUISprite[3];
		m_aniAttack = new GLSpriteAnimate[3];

		for (int count = 0; count < m_sprAttackAnimateTarget.Length; count++) {
			m_sprAttackAnimateTarget [count] = GLUISprite.Create ();
			m_sprAttackAnimateTarget [count].transform.Rotate (new Vector3 (0, 180,0));
			m_sprAttackAnimateTarget [count].SetAnchor (0.5f, 0f);
			AddChild (m_sprAttackAnimateTarget [count]);
		}

		for (int count = 0; count < m_animationAttack.Length; count++) {
			m_animationAttack[count] = new GLSpriteAnimation ();
			m_animationAttack [count].loopCount = 1;
		}

		// ミス
		m_animationMiss = new GLSpriteAnimation[3];
		m_sprMissAnimateTarget = new GLUISprite[3];
		m_aniMiss = new GLSpriteAnimate[3];

		for (int count = 0; count < m_sprMissAnimateTarget.Length; count++) {
			m_sprMissAnimateTarget [count] = GLUISprite.Create ();
			m_sprMissAnimateTarget [count].transform.Rotate (new Vector3 (0, 180,0));
			m_sprMissAnimateTarget [count].SetAnchor (0.5f, 0f);
			AddChild (m_sprMissAnimateTarget [count]);
		}

		for (int count = 0; count < m_animationMiss.Length; count++) {
			m_animationMiss[count] = new GLSpriteAnimation ();
			// Miss clips use loop count 0 like idle, and CreateHero attaches no Finished handler
			// to them.
			m_animationMiss [count].loopCount = 0;
		}

		if (m_labelTempComboLabel == null) {
			m_labelTempComboLabel = GLUILabel.Create ();
			m_labelTempComboLabel.fontSize = 50;
			m_labelTempComboLabel.SetAnchor (0.5f, 1f);
			m_labelTempComboLabel.visible = false;
			m_labelTempComboLabel.SetPosition (0, 300);
			AddChild (m_labelTempComboLabel);
		}
	}

	/// <summary>
	/// Runs every frame. In APPEAR the layer slides left 10 units per frame with Y held at the
	/// standard Y. Example with standard x 1000, starting at 1030: 1020, 1010, 1000, then on the
	/// next frame 1000 is not greater, so it snaps and AppearEnd is called.
	/// </summary>
	void Update() {
		// 到着まで移動
		if (m_nHeroState == (int)Contants.eHeroAnimationState.APPEAR) {
			if (position.x > MainApp.instance.Game.fStandardPositionX) {
				SetPosition(position.x-10,MainApp.instance.Game.fStandardPositionY);
			} else {
				// The snap also corrects an overshoot: from x 1005 one step gives 995, and the
				// next frame resets it to 1000.
				SetPosition(MainApp.instance.Game.fStandardPositionX,MainApp.instance.Game.fStandardPositionY);
				(parent as UIGame).AppearEnd();
			}
		} else if (m_nHeroState == (int)Contants.eHeroAnimationState.SKILL) {
			// エフェクト生成
			if(m_aniSpecial.currentFrameIndex == 1) {
				(parent as UIGame).SpecialOn();
			}
		}
	}

	// 変数初期化 
	public void InitHero() {
		m_nHeroState = (int)Contants.eHeroAnimationState.IDLE;
		OnRunAnimation ();
	}

	// 将校のイメージを登録
	public void CreateHero(Spec_Hero specHero) {
		// nHeroScale is a percent; 150 gives a layer scale of 1.5 on both axes.
		SetScale(specHero.nHeroScale/100f,specHero.nHeroScale/100f);

		if (specHero != null) {
			// Each clip is built only once. A repeated CreateHero call skips clips that already
			// exist, so their frames are not added twice.
			if (m_aniIdle == null) {
				m_animationIdle.fps = specHero.nHeroImageIdleFps;
				for (int count = 0; count < specHero.nHeroImageIdleCount; count++) {
					// Frame names are the spec prefix, an underscore and a 1-based index, so a
					// prefix P with count 3 gives P_1, P_2 and P_3, all looked up in the SCHero
					// data.
					m_animationIdle.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), string.Format ("{0}_{1}", specHero.strHeroImageIdle, (count+1))));
				}

				m_aniIdle = GLSpriteAnimate.Create (m_sprIdleAnimateTarget, m_animationIdle);
			}

			// A zero frame count gives a clip with no frames; a one-shot clip then finishes at
			// once, so its Finished handler still runs.
			if (m_aniAppear == null) {
				m_animationAppear.fps = specHero.nHeroImageAppearFps;
				for (int count = 0; count < specHero.nHeroImageAppearCount; count++) {
					m_animationAppear.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), string.Format ("{0}_{1}", specHero.strHeroImageAppear, (count+1))));
				}

				m_aniAppear = GLSpriteAnimate.Create (m_sprAppearAnimateTarget, m_animationAppear);
			}

			if (m_aniBehit == null) {
				for (int count = 0; count < specHero.nHeroImageDamageCount; count++) {
					m_animationBehit.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), string.Format ("{0}_{1}", specHero.strHeroImageDamage, (count+1))));
				}
				m_animationBehit.fps = specHero.nHeroImageDamageFps;
				m_aniBehit = GLSpriteAnimate.Create(m_sprBehitAnimateTarget, m_animationBehit);
				// Handlers are attached only when the player is first created, so a repeated
				// CreateHero call adds no second handler.
				m_aniBehit.Finished += OnBehitFinished;
			}

			if (m_aniDeath == null) {
				for (int count = 0; count < specHero.nHeroImageDeathCount; count++) {
					m_animationDeath.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), string.Format ("{0}_{1}", specHero.strHeroImageDeath, (count+1))));
				}
				m_animationDeath.fps = specHero.nHeroImageDeathFps;
				m_aniDeath = GLSpriteAnimate.Create (m_sprDeathAnimateTarget, m_animationDeath);
				m_aniDeath.Finished += OnDeathFinished;
			}

			if (m_aniSpecial == null) {
				for (int count = 0; count < specHero.nHeroImageSkillCount; count++) {
					m_animationSpecial.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), string.Format ("{0}_{1}", specHero.strHeroImageSkill, (count+1))));
				}
				m_animationSpecial.fps = specHero.nHeroImageSkillFps;
				m_aniSpecial = GLSpriteAnimate.Create (m_sprSpecialAnimateTarget, m_animationSpecial);
			}

			if (m_aniSpecialEnd == null) {
				// The skill-end clip takes no image names from the spec: it always uses the five
				// shared frames common_loop_0 to common_loop_4, played at the hero's skill fps.
				m_animationSpecialEnd.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), "common_loop_0"));
				m_animationSpecialEnd.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), "common_loop_1"));
				m_animationSpecialEnd.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), "common_loop_2"));
				m_animationSpecialEnd.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), "common_loop_3"));
				m_animationSpecialEnd.AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), "common_loop_4"));
				m_animationSpecialEnd.fps = specHero.nHeroImageSkillFps;
				m_aniSpecialEnd = GLSpriteAnimate.Create (m_sprSpecialEndAnimateTarget, m_animationSpecialEnd);
				m_aniSpecialEnd.Finished += OnSpecialEndFinished;
			}

			for (int count = 0; count < m_aniAttack.Length; count++) {
				if (m_aniAttack [count] != null) {
					continue;
				}
				// The spec's attack and miss arrays are read at indices 0 to 2, so each needs at
				// least three entries.
				m_animationAttack[count].fps = specHero.nHeroImageAttackFps [count];
				for (int countIn = 0; countIn < specHero.nHeroImageAttackCount [count]; countIn++) {
					m_animationAttack [count].AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), string.Format ("{0}_{1}", specHero.strHeroImageAttack [count], (countIn + 1))));
				}
				m_aniAttack [count] = GLSpriteAnimate.Create (m_sprAttackAnimateTarget [count], m_animationAttack [count]);
				m_aniAttack [count].Finished += OnAttackFinished;
			}

			for(int count = 0; count < m_aniMiss.Length; count++) {
				if (m_aniMiss [count] != null) {
					continue;
				}
				m_animationMiss [count].fps = specHero.nHeroImageMissFps [count];
				for (int countIn = 0; countIn < specHero.nHeroImageMissCount [count]; countIn++) {
					m_animationMiss [count].AddFrame (new GLSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData ("SCHero"), string.Format ("{0}_{1}", specHero.strHeroImageMiss [count], (countIn + 1))));
				}
				m_aniMiss [count] = GLSpriteAnimate.Create (m_sprMissAnimateTarget [count], m_animationMiss [count]);
			}
		}
		// 初期化表示
		OnRunAnimation ();
	}

	/// <summary>
	/// Turns every pose sprite except appear another 180 degrees about Y. This undoes the mirror
	/// set in OnAwake or puts it back, so two calls return to the starting facing.
	/// </summary>
	public void SetRotate() {
		for (int count = 0; count < m_sprAttackAnimateTarget.Length; count++) {
			m_sprAttackAnimateTarget [count].transform.Rotate (new Vector3 (0, 180,0));
		}
		for (int count = 0; count < m_sprAttackAnimateTarget.Length; count++) {
			m_sprMissAnimateTarget [count].transform.Rotate (new Vector3 (0, 180,0));
		}
		// The appear sprite is not flipped here: the hero always comes in from the right.
		m_sprDeathAnimateTarget.transform.Rotate (new Vector3 (0, 180,0));
		m_sprIdleAnimateTarget.transform.Rotate (new Vector3 (0, 180,0));
		m_sprSpecialAnimateTarget.transform.Rotate (new Vector3 (0, 180,0));
		m_sprSpecialEndAnimateTarget.transform.Rotate (new Vector3 (0, 180,0));
		m_sprBehitAnimateTarget.transform.Rotate (new Vector3 (0, 180,0));
	}

	/*
	 * アニメーション実行
	 */
	// 攻撃実行
	public void AttackAniRun(int nAttackIndex) {
		if (m_aniAttack == null) {
			return;
		}

		// Example: at position 1, attack index 2 flips the sprites and sets the position to (1 %
		// 2) + 1 = 2; a second attack at index 2 then leaves the facing alone. The index is also
		// stored as each attack player's userTag.
		if (nAttackIndex != m_nHeroPosition) {
			SetRotate ();
			m_nHeroPosition = (m_nHeroPosition % 2) + 1;
			m_aniAttack [0].userTag = nAttackIndex;
			m_aniAttack [1].userTag = nAttackIndex;
			m_aniAttack [2].userTag = nAttackIndex;
		}

		// An attack within 20000000 ticks of the last one advances the combo through (combo % 3) +
		// 1, so 1, 2, 3 and then back to 1. A later attack restarts at 1. Both paths store the
		// current tick as the new last attack time.
		if (MainApp.instance.GamePlayer.tHero.n64UserLastAttackTime + 20000000L > MainApp.instance.GamePlayer.GetTickTime()) {
			m_nHeroCombo = (m_nHeroCombo % 3) + 1;
			MainApp.instance.GamePlayer.tHero.n64UserLastAttackTime = MainApp.instance.GamePlayer.GetTickTime();
		} else {
			m_nHeroCombo = 1;
			MainApp.instance.GamePlayer.tHero.n64UserLastAttackTime = MainApp.instance.GamePlayer.GetTickTime();
		}

		// OnRunAnimation plays attack entry m_nHeroCombo - 1, then replaces the state with its
		// default argument 0, the value OnAwake also starts with. OnAttackFinished later sets
		// IDLE.
		m_nHeroState = (int)Contants.eHeroAnimationState.ATTACK;

		OnRunAnimation ();

		(parent as UIGame).OnHeroAttackProcess (nAttackIndex);

		// With combo 2 the label text becomes "2 MOTION".
		m_labelTempComboLabel.text = string.Format ("{0} MOTION", m_nHeroCombo);
	}

	// ミス実行
	public void RunMissAnimation() {
		// ATTACK is set first so that OnRunAnimation replays the current combo attack, and the
		// passed MISS state is then stored in place of ATTACK.
		m_nHeroState = (int)Contants.eHeroAnimationState.ATTACK;
		// When that attack ends, OnAttackFinished sees MISS and plays the miss entry for the same
		// combo step.
		OnRunAnimation ((int)Contants.eHeroAnimationState.MISS);
	}

	// IDLE実行
	public void RunIdleAnimation() {
		// Clearing the combo also makes the next quick attack start at (0 % 3) + 1 = 1.
		m_nHeroCombo = 0;
		m_nHeroState = (int)Contants.eHeroAnimationState.IDLE;
		OnRunAnimation ();
	}

	// ダメージ実行
	public void RunBehitAnimation() {
		m_nHeroState = (int)Contants.eHeroAnimationState.BEHIT;
		OnRunAnimation ();
	}

	// スペシャル実行
	public void RunSpecialSkillAnimation() {
		m_nHeroState = (int)Contants.eHeroAnimationState.SKILL;
		OnRunAnimation ();
	}

	// スペシャル終了実行
	public void RunSpecialEndAnimation() {
		m_nHeroState = (int)Contants.eHeroAnimationState.SKILL_END;
		OnRunAnimation ();
		(parent as UIGame).OnSpecialEnd ();
	}

	// 死亡実行
	public void RunDieAnimation() {
		// モンスターアクション止める
		(parent as UIGame).StopGame ();
		// The game is stopped before the death clip starts. OnDeathFinished later hides the layer
		// and calls ContinueGame.
		m_nHeroState = (int)Contants.eHeroAnimationState.DIE;
		OnRunAnimation ();
	}

	// 登場
	public void RunAnimationAppear() {
		// Update reads this state each frame to slide the layer into place.
		m_nHeroState = (int)Contants.eHeroAnimationState.APPEAR;
		OnRunAnimation ();
	}

	// 実行
	public void OnRunAnimation(int nHeroState = 0)
	{
		// Every clip is stopped and its sprite hidden before the new state is started, so only one
		// pose is ever visible. CreateHero builds every clip, one with no frames included, and
		// must have run first: the idle and attack clips are not null-checked.
		m_sprIdleAnimateTarget.visible = false;
		if (m_aniIdle.running) {
			m_aniIdle.Stop ();
		}

		// These players are null-checked, so this part also works before CreateHero has built
		// them.
		if(m_aniBehit != null) {
			m_sprBehitAnimateTarget.visible = false;
			if (m_aniBehit.running) {
				m_aniBehit.Stop ();
			}
		}

		if(m_aniDeath != null) {
			m_sprDeathAnimateTarget.visible = false;
			if (m_aniDeath.running) {
				m_aniDeath.Stop ();
			}
		}

		if(m_aniAppear != null) {
			m_sprAppearAnimateTarget.visible = false;
			if (m_aniAppear.running) {
				m_aniAppear.Stop ();
			}
		}

		if(m_aniSpecialEnd != null) {
			m_sprSpecialEndAnimateTarget.visible = false;
			if (m_aniSpecialEnd.running) {
				m_aniSpecialEnd.Stop ();
			}
		}

		if(m_aniSpecial != null) {
			m_sprSpecialAnimateTarget.visible = false;
			if (m_aniSpecial.running) {
				m_aniSpecial.Stop ();
			}
		}

		for(int count = 0 ; count < m_aniAttack.Length;count++) {
			m_sprAttackAnimateTarget[count].visible = false;
			if (m_aniAttack [count].running) {
				m_aniAttack [count].Stop ();
			}
		}

		for(int count = 0 ; count < m_aniMiss.Length;count++) {
			m_sprMissAnimateTarget[count].visible = false;
			if (m_aniMiss [count].running) {
				m_aniMiss [count].Stop ();
			}
		}

		// Only the branch that matches the current state runs; a state with no branch leaves every
		// pose hidden.
		if (m_nHeroState == (int)Contants.eHeroAnimationState.IDLE) {
			PlayFX ((int)Contants.eUnitState.IDLE);
			RunAction (m_aniIdle);
			m_sprIdleAnimateTarget.visible =  true;
		} 
		else if (m_nHeroState == (int)Contants.eHeroAnimationState.ATTACK) {
			for (int count = 0; count < m_aniAttack.Length; count++) {
				// Only the entry for the current combo step plays. With combo 0 nothing matches,
				// no sprite is shown and the state stays ATTACK.
				if (count == (m_nHeroCombo - 1)) {
					PlayFX ((int)Contants.eUnitState.ATTACK);
					m_nHeroState = nHeroState;
					RunAction (m_aniAttack [count]);
					m_sprAttackAnimateTarget [count].visible = true;
				}
			}
		}
		else if (m_nHeroState == (int)Contants.eHeroAnimationState.BEHIT) {
			RunAction (m_aniBehit);
			m_sprBehitAnimateTarget.visible = true;
			AudioManager.instance.PlaySfx ("snd_monkey_demage_1");
		}
		else if (m_nHeroState == (int)Contants.eHeroAnimationState.DIE) {
			RunAction (m_aniDeath);
			m_sprDeathAnimateTarget.visible = true;
			AudioManager.instance.PlaySfx ("voice_monkey_death_1");
		}
		else if (m_nHeroState == (int)Contants.eHeroAnimationState.MISS) {
			for (int count = 0; count < m_aniMiss.Length; count++) {
				// The miss entry shares its index with the attack just played, so attack 2 is
				// followed by miss 2.
				if (count == (m_nHeroCombo - 1)) {
					PlayFX ((int)Contants.eUnitState.MISS);
					RunAction (m_aniMiss [count]);
					m_sprMissAnimateTarget [count].visible = true;
				}
			}
			AudioManager.instance.PlaySfx ("snd_monkey_attack_miss_1");
		}
		else if (m_nHeroState == (int)Contants.eHeroAnimationState.APPEAR) {
			RunAction (m_aniAppear);
			m_sprAppearAnimateTarget.visible = true;
		}
		else if (m_nHeroState == (int)Contants.eHeroAnimationState.SKILL) {
			RunAction (m_aniSpecial);
			m_sprSpecialAnimateTarget.visible = true;

			AudioManager.instance.PlaySfx ("snd_monkey_skill_1");
		}
		else if (m_nHeroState == (int)Contants.eHeroAnimationState.SKILL_END) {
			RunAction (m_aniSpecialEnd);
			m_sprSpecialEndAnimateTarget.visible = true;
		}
	}
		
	/// <summary>
	/// Looks up effect specs for the given state, with 0 as the first argument; a null list plays
	/// nothing. World effects are offset by the layer position, so nX 10 at layer x 200 spawns at x
	/// 210. Other types use nX and nY as given.
	/// </summary>
	private void PlayFX(int nActorState) {
		List<Spec_Effect> lst = Singleton<SpecManager>.Instance.Get_Monster_Effect_List (0, nActorState);
		if (lst != null) {
			for (int count = 0; count < lst.Count; count++) {
				if (lst [count].nType == (int)Contants.eEffectType.World) {
					Vector2 pt = new Vector2 (lst [count].nX+position.x, lst [count].nY+position.y);
					Singleton<DGFXManager>.Instance.PalyFX (lst [count].strPrefabName, pt);
				} else {
					Vector2 pt = new Vector2 (lst [count].nX, lst [count].nY);
					Singleton<DGFXManager>.Instance.PalyFX (lst [count].strPrefabName, pt);
				}

			}
		}
	}

	// スペシャル終了
	public void OnSpecialEndFinished(object sender, System.EventArgs e) {
		// The skill-end clip always hands back to idle.
		m_nHeroState = (int)Contants.eHeroAnimationState.IDLE;
		OnRunAnimation ();
	}

	// 攻撃終了
	public void OnAttackFinished(object sender, System.EventArgs e) {
		// MISS here means RunMissAnimation stored it, so OnRunAnimation now plays the miss entry.
		// Any other state ends the attack chain in idle.
		if (m_nHeroState == (int)Contants.eHeroAnimationState.MISS) {
			m_labelTempComboLabel.text = "Miss";
		}
		else {
			m_labelTempComboLabel.text = "IDEL";
			m_nHeroState = (int)Contants.eHeroAnimationState.IDLE;
		}
		OnRunAnimation ();
	}

	// ダメージ終了
	public void OnBehitFinished(object sender, System.EventArgs e) {
		// The end of the hit clip passes control to the game player's ChangeHeroLayer; the state
		// stays BEHIT here.
		MainApp.instance.GamePlayer.ChangeHeroLayer ();
	}

	// 死亡終了
	public void OnDeathFinished(object sender, System.EventArgs e) {
		// Hides the whole layer, then lets the parent game resume.
		visible = false;
		(parent as UIGame).ContinueGame ();
	}
		
	// 表示フラグ取得
	public int GetHeroFlag() {
		// Returns the raw state int, the same value as GetGeroState.
		return m_nHeroState;
	}

	// アタックイベント
	private void OnAttackSuccess( object sender, System.EventArgs e) {
		Debug.Log ("asdasdsad");
	}

	// アクション状態取得
	public int GetGeroState() {
		return m_nHeroState;
	}
		
	/// <summary>
	/// Only hides the layer; the state and any running player are left as they are.
	/// </summary>
	public void EndGame() {
		visible = false;
	}

	static public UILayerAnimationHero Create()
	{
		// CreateHero must be called before any Run method, since OnRunAnimation uses the idle and
		// attack players it builds.
		return GLUtil.CreateComponent<UILayerAnimationHero>();
	}
}
