/*
 * Drives one monster's on-screen life as a state machine whose current state is the integer
 * m_nMonsterActFlag. OnAwake builds six sprite targets, each with an empty animation, plus a
 * hidden HP label; InitMonster then fills the animations from the monster's spec, mirrors the
 * sprites for a left-side start, picks the first state and calls OnRunAnimation. The per-frame
 * Update moves the layer toward or away from Game.fStandardPositionX and advances states. Public
 * calls such as AttackAniRun, BeHitMonster, SkillAniRun and DeathAniRun set states from outside.
 * After every state change OnRunAnimation has to run so that only the matching sprite is visible
 * and animating.
 */
using UnityEngine;

public class UILayerAnimationMonster : GLUILayer
{
    private GLSpriteAnimation    m_animationMove;
    private GLSpriteAnimate        m_aniMove;
    private GLUISprite            m_sprMoveAnimateTarget;
    
    private GLSpriteAnimation    m_animationAttack;
    private GLSpriteAnimate        m_aniAttack;
    private GLUISprite            m_sprAttackAnimateTarget;

    private GLSpriteAnimation    m_animationDeath;
    private GLSpriteAnimate        m_aniDeath;
    private GLUISprite            m_sprDeathAnimateTarget;

    private GLSpriteAnimation    m_animationKnockBack;
    private GLSpriteAnimate        m_aniKnockBack;
    private GLUISprite            m_sprKnockBackAnimateTarget;

    private GLSpriteAnimation    m_animationIdle;
    private GLSpriteAnimate        m_aniIdle;
    private GLUISprite            m_sprIdleAnimateTarget;


    private GLSpriteAnimation    m_animationSkill;
    private GLSpriteAnimate        m_aniSkill;
    private GLUISprite            m_sprSkillAnimateTarget;


    private bool m_bMoveFlag;
    /// <summary>
    /// State code read by Update and OnRunAnimation: 0 idle, 1 walk, 2 attack, 3 hit effect only, 5
    /// dying, 9 removed, 10 knockback, 11 leave after summoning, 12 descend, 13 run past the hero,
    /// 30 walk before a skill, 31 skill dash.
    /// </summary>
    private int m_nMonsterActFlag;
    /// <summary>
    /// 1 means the monster started on the left and walks right toward the hero; any other value is
    /// treated as the right side.
    /// </summary>
    private int m_nMovingType;
    /// <summary>
    /// Armed while the attack animation is on any frame but its last, and cleared when that last
    /// frame applies a hit, so each loop of the attack hits once.
    /// </summary>
    private bool m_bAttackChecker;
    private bool m_bOneTimeAttackChecker;
    
    private Spec_Monster m_specMonster;
    private GLUILabel    m_labelMosnterHP;
    /// <summary>
    /// Tick deadline from GetTickTime for the pattern 2 pause; 0 means the pause has not started.
    /// It is never reset, so the pause happens only once.
    /// </summary>
    private long m_n64WaitTimer;
    /// <summary>
    /// Key passed to Game.DeleteMonster when this monster leaves the game's list.
    /// </summary>
    private int  m_nListKey;
    /// <summary>
    /// Added to y on every frame of the death flight, so it sets how fast the body rises.
    /// </summary>
    private int m_nFlyValue;
    /// <summary>
    /// Grows by 1 on each death-flight frame and is fed to Rotate as an increment, so the spin
    /// speeds up: 1°, then 2° more, then 3° more, and so on.
    /// </summary>
    public float m_fRotete;
    private int m_nRegenHeight;
    private int m_nScore;
    /// <summary>
    /// X position when a knockback or skill dash started, used to measure how far the monster has
    /// moved since.
    /// </summary>
    private float m_fOldXPostion;

    /// <summary>
    /// Side the monster spawned on. State 13 keeps moving in this direction even after
    /// m_nMovingType has been switched.
    /// </summary>
    private int m_nOldMovingType;
    public int nMovingType { get{ return m_nMovingType; } }

    /// <summary>
    /// Hits landed by the attack animation. Pattern 8 uses it after a knockback to choose between
    /// walking again and running past.
    /// </summary>
    private int m_nAttackCount;
    /// <summary>
    /// Frame rate read once at awake. Per-second speeds are divided by it to get a per-frame step.
    /// </summary>
    private int m_nFPSValue;
    /// <summary>
    /// Multiplier on every per-frame step; always 1 here.
    /// </summary>
    private float m_fFPSValue_2;
    
    
    protected override void OnAwake()
    {
        // Each child is created only when its field is null, so running this again reuses the
        // existing sprites and animations.
        base.OnAwake();
        // UI 초기화

        m_nMonsterActFlag            = 0;
        m_nMovingType                = 0;
        m_fRotete                    = 0f;
        m_bAttackChecker             = false;
        m_nFlyValue                  = 0;
        m_nListKey                   = 0;
        m_nScore                     = 0;
        m_fOldXPostion               = 0.0f;
        m_n64WaitTimer               = 0;
        m_nOldMovingType             = 0;
        m_bOneTimeAttackChecker      = false;
        m_nAttackCount               = 0;
        // A 0 here would make every later speed / m_nFPSValue divide by zero. Update returns early
        // while the game reports 0 FPS.
        m_nFPSValue                  = MainApp.instance.Game.GetFPS();
        m_fFPSValue_2                = 1f;

        SetContentSize(1f, 1f);

        
        m_bMoveFlag = false;
        
        // 기준면
        if(m_sprMoveAnimateTarget == null)
        {
            m_sprMoveAnimateTarget   = GLUISprite.Create();
            // Anchor (0.5, 0) puts the sprite's bottom centre at the layer's origin, so sprites of
            // different sizes all stand on the same ground line.
            m_sprMoveAnimateTarget.SetAnchor(0.5f,0f);
            m_sprMoveAnimateTarget.SetPosition(contentSize.x/2, 0);
            AddChild(m_sprMoveAnimateTarget);
        }
        
        if(m_animationMove == null)
        {
            m_animationMove = new GLSpriteAnimation();
            // Walk, attack, idle and skill get loopCount 0, while death and knockback get 1.
            // InitMonster later changes attack to 1 for summoning patterns.
            m_animationMove.loopCount = 0;
        }

        // 기준면
        if(m_sprAttackAnimateTarget == null)
        {
            m_sprAttackAnimateTarget   = GLUISprite.Create();
            m_sprAttackAnimateTarget.SetAnchor(0.5f,0f);
            m_sprAttackAnimateTarget.SetPosition(contentSize.x/2, 0);
            AddChild(m_sprAttackAnimateTarget);
        }
        
        if(m_animationAttack == null)
        {
            m_animationAttack = new GLSpriteAnimation();
            m_animationAttack.loopCount = 0;
        }

        // 기준면
        if(m_sprDeathAnimateTarget == null)
        {
            m_sprDeathAnimateTarget = GLUISprite.Create();
            m_sprDeathAnimateTarget.SetAnchor(0.5f,0f);
            m_sprDeathAnimateTarget.SetPosition(contentSize.x/2, 0);
            AddChild(m_sprDeathAnimateTarget);
        }
        
        if(m_animationDeath == null)
        {
            m_animationDeath = new GLSpriteAnimation();
            m_animationDeath.loopCount = 1;
        }

        // 기준면
        if(m_sprKnockBackAnimateTarget == null)
        {
            m_sprKnockBackAnimateTarget   = GLUISprite.Create();
            m_sprKnockBackAnimateTarget.SetAnchor(0.5f,0f);
            m_sprKnockBackAnimateTarget.SetPosition(contentSize.x/2, 0);
            AddChild(m_sprKnockBackAnimateTarget);
        }
        
        if(m_animationKnockBack == null)
        {
            m_animationKnockBack = new GLSpriteAnimation();
            m_animationKnockBack.loopCount = 1;
        }

        // 기준면
        if(m_sprIdleAnimateTarget == null)
        {
            m_sprIdleAnimateTarget   = GLUISprite.Create();
            m_sprIdleAnimateTarget.SetAnchor(0.5f,0f);
            m_sprIdleAnimateTarget.SetPosition(contentSize.x/2, 0);
            AddChild(m_sprIdleAnimateTarget);
        }
        
        if(m_animationIdle == null)
        {
            m_animationIdle = new GLSpriteAnimation();
            m_animationIdle.loopCount = 0;
        }


        // 기준면
        if(m_sprSkillAnimateTarget == null)
        {
            m_sprSkillAnimateTarget   = GLUISprite.Create();
            m_sprSkillAnimateTarget.SetAnchor(0.5f,0f);
            m_sprSkillAnimateTarget.SetPosition(contentSize.x/2, 0);
            AddChild(m_sprSkillAnimateTarget);
        }
        
        if(m_animationSkill == null)
        {
            m_animationSkill = new GLSpriteAnimation();
            m_animationSkill.loopCount = 0;
        }

        if (m_labelMosnterHP == null)
        {
            m_labelMosnterHP = GLUILabel.Create();
            m_labelMosnterHP.fontSize = 50;

            m_labelMosnterHP.SetAnchor(0.5f, 0.0f);
            // The HP label is created hidden. InitMonster, BeHitMonster and OnbeAttacked only
            // change its text.
            m_labelMosnterHP.visible = false;
            m_labelMosnterHP.SetPosition(contentSize.x / 2, 0);
            AddChild(m_labelMosnterHP);
        }
    }

    /// <summary>
    /// Spawn x for the monster's side: 0 on the left and 1920 on the right. Pattern 7 moves it
    /// inward by nMonsterPattenValue[0], so a value of 300 gives 300 or 1620. m_specMonster must
    /// already be set by InitMonster.
    /// </summary>
    public float GetDefaultPositionX()
    {
        float  fPositionX = 0f;
        if(m_nMovingType == 1) //왼쪽이면
        {
            fPositionX = 0f;
            if(m_specMonster.nMonsterPattenType == 7)
            {
                fPositionX += m_specMonster.nMonsterPattenValue[0];
            }
        }
        else
        {
            fPositionX = 1920f;
            if(m_specMonster.nMonsterPattenType == 7)
            {
                fPositionX -= m_specMonster.nMonsterPattenValue[0];
            }
        }
        return fPositionX;
    }

    public void OnAppearMonster()
    {
        // Plays the effects registered for this monster under actor state 6.
        PlayFX(6);

    }

    /// <summary>
    /// Runs the state machine once per frame. Walking states step toward the standard x, knockback
    /// and death move away from it, and some states end by removing the layer.
    /// </summary>
    void Update()
    {
        // FPS 가 0 이면 계산하지 않는다
        if(MainApp.instance.Game.GetFPS() == 0)
            return;

        // While paused, every state freezes, including timers that compare against the tick clock.
        if(MainApp.instance.Game.bGamePause)
            return;

        // Idle and walk share this branch, since pattern 2 switches between them while
        // approaching.
        if(m_nMonsterActFlag == 1 ||  m_nMonsterActFlag == 0)
        {
            // 패턴 체크
            if(m_specMonster.nMonsterPattenType == 2)
            {

                // 가고 있는 몬스터
                if(m_nMovingType == 1)
                {
                    // Left side: in range once the gap to the standard x is below
                    // nMonsterPattenValue[0]. With standard 960, x 700 and value 300, the gap is
                    // 260, so the pause begins.
                    if(m_specMonster.nMonsterPattenValue[0] > (MainApp.instance.Game.fStandardPositionX - this.position.x))
                    {
                        if(m_n64WaitTimer == 0)
                        {
                            // The pause lasts nMonsterPattenValue[1] × 10000 units of GetTickTime.
                            // On the frame that sets it, the code falls through and still moves
                            // one step.
                            m_n64WaitTimer = MainApp.instance.GamePlayer.GetTickTime() + ((m_specMonster.nMonsterPattenValue[1] * 10000));
                        }
                        else
                        {
                            if(MainApp.instance.GamePlayer.GetTickTime() < m_n64WaitTimer)
                            {
                                if(!m_aniIdle.running)
                                {
                                    m_nMonsterActFlag = 0;
                                    OnRunAnimation();
                                }
                                // Returning here skips the movement code below, which holds the
                                // monster in place for the rest of the pause.
                                return;
                            }
                            else
                            {
                                // After the pause, walk is started only if it is not already
                                // running, so the animation is not restarted every frame.
                                if(!m_aniMove.running)
                                {
                                    m_nMonsterActFlag = 1;
                                    OnRunAnimation();
                                }
                            }
                            
                        }
                    }
                }
                else
                {
                    // Right-side mirror of the range test above: x minus nMonsterPattenValue[0]
                    // has passed the standard x.
                    if(MainApp.instance.Game.fStandardPositionX > (this.position.x - m_specMonster.nMonsterPattenValue[0]))
                    {
                        if(m_n64WaitTimer == 0)
                        {
                            m_n64WaitTimer = MainApp.instance.GamePlayer.GetTickTime() + ((m_specMonster.nMonsterPattenValue[1] * 10000));
                        }
                        else
                        {
                            if(MainApp.instance.GamePlayer.GetTickTime() < m_n64WaitTimer)
                            {
                                if(!m_aniIdle.running)
                                {
                                    m_nMonsterActFlag = 0;
                                    OnRunAnimation();
                                }
                                return;
                            }
                            else
                            {
                                if(!m_aniMove.running)
                                {
                                    m_nMonsterActFlag = 1;
                                    OnRunAnimation();
                                }
                            }
                            
                        }
                    }
                }
            }

            // Walking stops at the standard x without changing state. Attacking from there depends
            // on an outside AttackAniRun call.
            if(m_nMovingType == 1)
            {
                if(this.position.x < MainApp.instance.Game.fStandardPositionX)
                {
                    // Per-frame step is speed / FPS. For example, a speed of 300 at 60 FPS moves 5
                    // px per frame.
                    SetPosition(this.position.x + m_fFPSValue_2 * (m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);
                }
            }
            else
            {
                if(this.position.x > MainApp.instance.Game.fStandardPositionX)
                {
                    SetPosition(this.position.x - m_fFPSValue_2 * (m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);
                }
            }
        }
        else if(m_nMonsterActFlag == 2)
        {
            // Patterns 11, 6 and 7 hit once on the first attack frame, then leave the game list
            // and remove themselves.
            if(m_specMonster.nMonsterPattenType ==  11 || m_specMonster.nMonsterPattenType ==  6 || m_specMonster.nMonsterPattenType ==  7)
            {
                (parent as UIGame).OnHitUser();
                MainApp.instance.Game.DeleteMonster(m_nListKey);
                PlayFX(3);
                EndGame();
            }



            // A hit lands only when the attack animation reaches its last frame, and only if
            // m_bAttackChecker was re-armed on an earlier frame.
            if(m_aniAttack.animation.frameCount -1 == m_aniAttack.currentFrameIndex)
            {
                if(m_bAttackChecker)
                {
                    m_bAttackChecker = false;


                    // Hero State 
                    if(parent is UIGame && MainApp.instance.GamePlayer.tHero.nHP > 0)
                    {

                        // The hero takes no damage while in user state 15. Summoning patterns 3
                        // and 5 never deal contact damage, because their attack only spawns a
                        // projectile.
                        if(MainApp.instance.GamePlayer.tHero.nUserState != 15 
                            && m_specMonster.nMonsterPattenType != 3
                            && m_specMonster.nMonsterPattenType != 5
                            && m_nMonsterActFlag != 13)
                            (parent as UIGame).OnHitUser();
                        
                        // 몬스터 패턴 1회성 공격 몬스터 처리
                        if(m_specMonster.nMonsterPattenType == 8)
                        {
                            // Pattern 8 attacks once and then switches to running past the hero.
                            m_nMonsterActFlag = 13;
                            OnRunAnimation();
                        }

                        m_nAttackCount ++;


                    }
                }
            }
            else
            {
                m_bAttackChecker = true;
            }
        }
        else if(m_nMonsterActFlag == 10)
        {
            // Knockback moves the monster back toward its own side at nKnockBackSpeed / FPS per
            // frame until it has travelled more than nMonsterKnockback from m_fOldXPostion.
            if(m_nMovingType == 1)
            {
                SetPosition(this.position.x - m_fFPSValue_2*(m_specMonster.nKnockBackSpeed / m_nFPSValue), this.position.y);
                
                if(m_fOldXPostion - this.position.x > m_specMonster.nMonsterKnockback)
                {
                    
                    // 몬스터 패턴 1회성 공격 몬스터 처리
                    if(m_specMonster.nMonsterPattenType == 8)
                    {
                        if(m_nAttackCount > 0)
                        {
                            m_nMonsterActFlag = 13;
                        }
                        else
                        {
                            m_nMonsterActFlag = 1;
                        }                        
                        
                    }
                    else if(m_specMonster.nMonsterPattenType == 4)
                    {
                        // Random.Range(1, 10000) on ints yields 1 to 9999. Only 4999 of these
                        // values are even, so the skill branch is taken slightly less than half
                        // the time.
                        if(UnityEngine.Random.Range(1,10000)%2  == 0)
                        {
                            m_nMonsterActFlag = 30;
                        }
                        else
                        {
                            m_nMonsterActFlag = 1;
                        }

                    }
                    else
                    {
                        m_nMonsterActFlag = 1;
                    }
                    
                    OnRunAnimation();
                }
            }
            else
            {
                SetPosition(this.position.x + m_fFPSValue_2 * (m_specMonster.nKnockBackSpeed / m_nFPSValue), this.position.y);

                if(this.position.x - m_fOldXPostion > m_specMonster.nMonsterKnockback)
                {
                    
                    // 몬스터 패턴 1회성 공격 몬스터 처리
                    if(m_specMonster.nMonsterPattenType == 8)
                    {

                        if(m_nAttackCount > 0)
                        {
                            m_nMonsterActFlag = 13;
                        }
                        else
                        {
                            m_nMonsterActFlag = 1;
                        }
                        
                    }
                    else if(m_specMonster.nMonsterPattenType == 4)
                    {
                        if(UnityEngine.Random.Range(1,10000)%2  == 0)
                        {
                            m_nMonsterActFlag = 30;
                        }
                        else
                        {
                            m_nMonsterActFlag = 1;
                        }

                    }
                    else
                    {
                        m_nMonsterActFlag = 1;
                    }
                    
                    OnRunAnimation();
                }
            }
        }
        else if(m_nMonsterActFlag == 5)
        {

            // Bosses skip the flying death and finish right away.
            if(m_specMonster.nMonsterGrade == 2) //보스몬스터면
            {
                OnMonsterDieFinish(null,null);
                return;
            }

            if(m_nMovingType == 1)
            {
                // The death flight moves at three times knockback speed away from the hero while
                // rising by m_nFlyValue per frame. It ends once x leaves the 0–1920 screen range.
                SetPosition(this.position.x - m_fFPSValue_2 * (m_specMonster.nKnockBackSpeed *3/m_nFPSValue), this.position.y + m_nFlyValue);
                m_fRotete++;
                m_sprDeathAnimateTarget.transform.Rotate(new Vector3(0, 0, m_fRotete % 360));

                if(this.position.x < 0)
                {
                    OnMonsterDieFinish(null,null);
                }
            }
            else
            {
                SetPosition(this.position.x + m_fFPSValue_2 * (m_specMonster.nKnockBackSpeed *3/m_nFPSValue), this.position.y + m_nFlyValue);
                m_fRotete++;
                m_sprDeathAnimateTarget.transform.Rotate(new Vector3(0, 0, m_fRotete % 360));
                if(this.position.x > 1920)
                {
                    OnMonsterDieFinish(null,null);
                }
            }
        }
        else if(m_nMonsterActFlag == 11)
        {
            // After summoning, this walks toward screen x 0 for side 1 and toward 1920 for any
            // other value. OnSummonFinished may have switched the side just before this runs.
            if(m_nMovingType == 1)
            {
                SetPosition(this.position.x - m_fFPSValue_2 * (m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);
                if(this.position.x < 0)
                {
                    MainApp.instance.Game.DeleteMonster(m_nListKey);
                    EndGame();
                }
            }
            else
            {
                SetPosition(this.position.x + m_fFPSValue_2 * (m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);
                if(this.position.x > 1920)
                {
                    MainApp.instance.Game.DeleteMonster(m_nListKey);
                    EndGame();
                }
            }
        }
        else if(m_nMonsterActFlag == 12)
        {
            // Only pattern 6 starts in this state. It sinks at nMonsterPattenValue[3] / FPS per
            // frame until y reaches nMonsterPattenValue[1], then starts walking.
            if(m_specMonster.nMonsterPattenType == 6)
            {
                if(this.position.y > m_specMonster.nMonsterPattenValue[1])
                {
                    SetPosition(this.position.x, this.position.y - m_fFPSValue_2*(m_specMonster.nMonsterPattenValue[3]/m_nFPSValue));
                }
                else
                {
                    m_nMonsterActFlag = 1;
                    OnRunAnimation();
                }
            }
        }
        else if(m_nMonsterActFlag == 13) //AttackBackward Type : 1회성 공격 몬스터 백어택
        {
            // Direction comes from the spawn side, so the monster keeps going through the hero and
            // off the far edge.
            if(m_nOldMovingType == 1) // 처음위치가 왼쪽일경우
            {
                SetPosition(this.position.x + m_fFPSValue_2 *(m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);

                // The side switches once, when the monster crosses the standard x. The equality
                // test blocks a second switch, and code that depends on the side then treats it as
                // being on the far side.
                if(this.position.x > MainApp.instance.Game.fStandardPositionX && m_nOldMovingType == m_nMovingType)
                {
                    m_nMovingType = 2; // 위치 스위칭
                }

                // Removed only once it is well past the right edge (2000) or the left edge (-100),
                // so it fully leaves the screen.
                if(this.position.x > 2000)
                {
                    MainApp.instance.Game.DeleteMonster(m_nListKey);
                    EndGame();
                }
            }
            else // 처음위치가 우측일 경우
            {
                SetPosition(this.position.x - m_fFPSValue_2 * (m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);

                if(this.position.x < MainApp.instance.Game.fStandardPositionX && m_nOldMovingType == m_nMovingType)
                {
                    m_nMovingType = 1; // 위치 스위칭
                }
                if(this.position.x < -100)
                {
                    MainApp.instance.Game.DeleteMonster(m_nListKey);
                    EndGame();
                }
            }
        }
        else if(m_nMonsterActFlag == 30) //SkillFrontward Type skill Check ready
        {
            // Walks like state 1, but without the pattern 2 pause, until SkillAniRun switches to
            // 31.
            if(m_nMovingType == 1) // 처음위치가 왼쪽일경우
            {
                // Frontward
                if(this.position.x < MainApp.instance.Game.fStandardPositionX)
                {
                    
                    SetPosition(this.position.x + m_fFPSValue_2 *(m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);
                }
            }
            else // 처음위치가 우측일 경우
            {
                if(this.position.x > MainApp.instance.Game.fStandardPositionX)
                {
                    SetPosition(this.position.x - m_fFPSValue_2 * (m_specMonster.nMonsterMoveSpeed / (float)m_nFPSValue), this.position.y);                
                }
            }
        }
        else if(m_nMonsterActFlag == 31) //SkillFrontward Type skill Check fire
        {
            if(m_specMonster.nMonsterPattenType == 4)
            {

                // The dash waits until the skill animation has moved past its first frame.
                if(m_aniSkill.currentFrameIndex == 0)
                    return;

                if(m_nMovingType == 1) // 처음위치가 왼쪽일경우
                {
                    // Dashes at nMonsterPattenValue[1] / FPS per frame until it is within
                    // nMonsterAttackrange of the standard x. Then it switches to attack and hits
                    // at once, and the attack animation's last frame can hit again.
                    if(this.position.x + m_specMonster.nMonsterAttackrange < MainApp.instance.Game.fStandardPositionX)
                    {
                        SetPosition(this.position.x + m_fFPSValue_2 *(m_specMonster.nMonsterPattenValue[1] / m_nFPSValue), this.position.y);
                    }
                    else
                    {
                        m_nMonsterActFlag = 2;
                        OnRunAnimation();

                        if(MainApp.instance.GamePlayer.tHero.nHP > 0 && MainApp.instance.GamePlayer.tHero.nUserState != 15 
                        && m_specMonster.nMonsterPattenType != 3
                        && m_specMonster.nMonsterPattenType != 5
                        && m_nMonsterActFlag != 13)
                            (parent as UIGame).OnHitUser();
                    }
                }
                else // 처음위치가 우측일 경우
                {
                    if(this.position.x - m_specMonster.nMonsterAttackrange > MainApp.instance.Game.fStandardPositionX)
                    {
                        SetPosition(this.position.x - m_fFPSValue_2 * (m_specMonster.nMonsterPattenValue[1] / m_nFPSValue), this.position.y);                
                    }
                    else
                    {
                        m_nMonsterActFlag = 2;
                        OnRunAnimation();

                        if(MainApp.instance.GamePlayer.tHero.nHP > 0 && MainApp.instance.GamePlayer.tHero.nUserState != 15 
                        && m_specMonster.nMonsterPattenType != 3
                        && m_specMonster.nMonsterPattenType != 5
                        && m_nMonsterActFlag != 13)
                            (parent as UIGame).OnHitUser();
                    }
                }
            }

        }

    }

    /// <summary>
    /// 에니메이션들의 스케일을 조정하는 함수
    /// </summary>
    public void SetAnimationScale(float fX, float fY)
    {
        // All six sprites get the same scale, so switching between states does not change the
        // monster's size.
        m_sprMoveAnimateTarget.SetScale(fX, fY);
        m_sprAttackAnimateTarget.SetScale(fX, fY);
        m_sprDeathAnimateTarget.SetScale(fX, fY);
        m_sprKnockBackAnimateTarget.SetScale(fX, fY);
        m_sprIdleAnimateTarget.SetScale(fX, fY);
        m_sprSkillAnimateTarget.SetScale(fX, fY);
    }
    /// <summary>
    /// Must run after OnAwake has created the sprite targets and before Update, which reads
    /// m_specMonster. OnRunAnimation stops the idle, walk, attack, death and knockback animates
    /// without a null check, so the spec needs a positive frame count for each of them.
    /// </summary>
    public void InitMonster(Spec_Monster specMonster, int nMovingType, int nFlyValue, int nScore, int nListKey = 0)
    {
        m_specMonster = specMonster;
        m_nFlyValue = nFlyValue;
        m_nListKey = nListKey;
        m_nScore = nScore;

        // nMonsterScale is a percentage: 150 gives a scale of 1.5.
        SetAnimationScale(specMonster.nMonsterScale / 100.0f, specMonster.nMonsterScale / 100.0f);
        m_nOldMovingType = nMovingType;

        // Side 2 keeps the sprites as drawn, and side 1 mirrors them. Any other value leaves
        // m_nMovingType unchanged, and it is then treated as the right side.
        if(nMovingType == 2)
        {
            m_nMovingType = nMovingType;
        }
        else if(nMovingType == 1)
        {
            m_nMovingType = nMovingType;
            
            // A 180° turn about y mirrors each sprite horizontally so it faces right.
            m_sprDeathAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprAttackAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprMoveAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprKnockBackAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprIdleAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprSkillAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
        }

        if(specMonster.nMonsterImageIdleCount > 0)
        {
            for(int i = 0 ; i < specMonster.nMonsterImageIdleCount;i++)
            {
                // Frames are looked up in the collection "SC" + strMonsterSpriteCollection as
                // "<image>_<n>", numbered from 1. An idle image "idle" with a count of 3 gives
                // idle_1, idle_2 and idle_3.
                m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", specMonster.strMonsterSpriteCollection)),
                    
                                                           string.Format("{0}_{1}",specMonster.strMonsterImageIdle,  (i+1))));
            }
            m_aniIdle = GLSpriteAnimate.Create(m_sprIdleAnimateTarget, m_animationIdle);
            // Idle plays at the walk frame rate, because the spec has no separate idle fps here.
            m_animationIdle.fps = specMonster.nMonsterImageWalkFps;
        }

        if(specMonster.nMonsterImageWalkCount > 0)
        {
            for(int i = 0 ; i < specMonster.nMonsterImageWalkCount;i++)
            {
                m_animationMove.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", specMonster.strMonsterSpriteCollection)),
                    
                                                           string.Format("{0}_{1}",specMonster.strMonsterImageWalk,  (i+1))));
            }
            m_aniMove = GLSpriteAnimate.Create(m_sprMoveAnimateTarget, m_animationMove);
            m_animationMove.fps = specMonster.nMonsterImageWalkFps;
        }

        if(specMonster.nMonsterImageAttack1Count > 0)
        {
            for(int i = 0 ; i < specMonster.nMonsterImageAttack1Count;i++)
            {
                m_animationAttack.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", specMonster.strMonsterSpriteCollection)),
                                                           string.Format("{0}_{1}",specMonster.strMonsterImageAttack1,  (i+1))));
            }
            m_aniAttack = GLSpriteAnimate.Create(m_sprAttackAnimateTarget, m_animationAttack);
            m_animationAttack.fps = specMonster.nMonsterImageAttack1Fps;

            // For summoning patterns the attack plays once, and its Finished event spawns the
            // projectile and starts the exit.
            if(specMonster.nMonsterPattenType == 3 || specMonster.nMonsterPattenType == 5)
            {
                m_aniAttack.Finished += OnSummonFinished;
                m_animationAttack.loopCount = 1;
            }
        }


        if(specMonster.nMonsterImageDeathCount > 0)
        {
            for(int i = 0 ; i < specMonster.nMonsterImageDeathCount;i++)
            {
                m_animationDeath.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", specMonster.strMonsterSpriteCollection)),
                                                           string.Format("{0}_{1}",specMonster.strMonsterImageDeath,  (i+1))));
            }
            m_aniDeath = GLSpriteAnimate.Create(m_sprDeathAnimateTarget, m_animationDeath);
            m_animationDeath.fps = specMonster.nMonsterImageDeathFps;
        }

        if(specMonster.nMonsterImageKnockBackCount > 0)
        {
            for(int i = 0 ; i < specMonster.nMonsterImageKnockBackCount;i++)
            {
                m_animationKnockBack.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", specMonster.strMonsterSpriteCollection)),
                                                           string.Format("{0}_{1}",specMonster.strMonsterImageKnockBack,  (i+1))));
            }
            m_aniKnockBack = GLSpriteAnimate.Create(m_sprKnockBackAnimateTarget, m_animationKnockBack);
            m_animationKnockBack.fps = specMonster.nMonsterImageKnockBackFps;
        }

        if(specMonster.nMonsterImageSkill1Count > 0)
        {
            for(int i = 0 ; i < specMonster.nMonsterImageSkill1Count;i++)
            {
                m_animationSkill.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData(string.Format("SC{0}", specMonster.strMonsterSpriteCollection)),
                                                           string.Format("{0}_{1}",specMonster.strMonsterImageSkill1,  (i+1))));
            }
            m_aniSkill = GLSpriteAnimate.Create(m_sprSkillAnimateTarget, m_animationSkill);
            m_animationSkill.fps = specMonster.nMonsterImageSkillFps;
        }

        // First state: pattern 6 descends, pattern 4 randomly picks a skill approach or a walk,
        // and every other pattern walks.
        if(specMonster.nMonsterPattenType == 6)
        {
            m_nMonsterActFlag = 12;
        }
        else if(specMonster.nMonsterPattenType == 4)
        {
            if(UnityEngine.Random.Range(1,10000)%2  == 0)
            {
                //skill
                m_nMonsterActFlag = 30;
            }
            else
            {
                //move
                m_nMonsterActFlag = 1;
            }
        }
        else
        {
            m_nMonsterActFlag = 1;
        }
         
        OnRunAnimation();

        m_labelMosnterHP.text = string.Format("HP:{0}",specMonster.nMonsterHp);
    }

    public int GetMonsterState()
    {
        return m_nMonsterActFlag;
    }

    /// <summary>
    /// Hides every sprite and stops every running animate, then starts and shows the one that
    /// belongs to the current state. Without the reset two sprites could draw on top of each other.
    /// </summary>
    public void OnRunAnimation()
    {
        m_sprIdleAnimateTarget.visible = false;
        if(m_aniIdle.running)
        {
            m_aniIdle.Stop();
        }

        m_sprMoveAnimateTarget.visible = false;
        if(m_aniMove.running)
        {
            m_aniMove.Stop();
        }

        m_sprAttackAnimateTarget.visible = false;
        if(m_aniAttack.running)
        {
            m_aniAttack.Stop();
        }

        m_sprDeathAnimateTarget.visible = false;
        if(m_aniDeath.running)
        {
            m_aniDeath.Stop();
        }

        m_sprKnockBackAnimateTarget.visible = false;
        if(m_aniKnockBack.running)
        {
            m_aniKnockBack.Stop();
        }
        // Only the skill animate is null-checked, because only skill-capable monsters have skill
        // frames.
        if(m_aniSkill != null)
        {
            m_sprSkillAnimateTarget.visible = false;
            if(m_aniSkill.running)
            {
                m_aniSkill.Stop();
            }
        }
        // Walk, leave, run-past and skill-approach states all use the walk animation.
        if(m_nMonsterActFlag == 1 || m_nMonsterActFlag == 11 || m_nMonsterActFlag == 13 || m_nMonsterActFlag == 30)
        {
            RunAction(m_aniMove);
            
            m_sprMoveAnimateTarget.visible = true;
        }
        else if(m_nMonsterActFlag == 2)
        {
            RunAction(m_aniAttack);

            m_sprAttackAnimateTarget.visible = true;
        }
        else if(m_nMonsterActFlag == 5)
        {
            PlayFX(3);
            RunAction(m_aniDeath);

            m_sprDeathAnimateTarget.visible = true;
            
            if(m_specMonster.nMonsterGrade == 2) //보스몬스터면
                AudioManager.instance.PlaySfx("voice_boss_death_1");
        }
        else if(m_nMonsterActFlag == 3)
        {
            PlayFX(3);
        }
        else if(m_nMonsterActFlag == 10)
        {
            RunAction(m_aniKnockBack);

            m_sprKnockBackAnimateTarget.visible = true;
        }
        else if(m_nMonsterActFlag == 0  || m_nMonsterActFlag == 12)
        {
            RunAction(m_aniIdle);

            m_sprIdleAnimateTarget.visible = true;
        }
        else if(m_nMonsterActFlag == 31)
        {
            RunAction(m_aniSkill);

            m_sprSkillAnimateTarget.visible = true;
        }
    }

    /// <summary>
    /// Plays the effects registered for this monster under the given actor state code (3 hit, 5
    /// death finish, 6 appear).
    /// </summary>
    private void PlayFX(int nActorState)
    {
        // FX 실행
        System.Collections.Generic.List<Spec_Effect> specList = Singleton<SpecManager>.Instance.Get_Monster_Effect_List(m_specMonster.nMonsterId, nActorState);
        if(specList != null)
        {
            for(int i = 0 ; i < specList.Count;i++)
            {
                // 고정된 위치에 준비된 FX
                if(specList[i].nType == (int)Contants.eEffectType.World) //최초 설정값에 따라
                {
                    Vector2 sePostion;
                    if(m_nMovingType == 1)
                    {
                        sePostion = new Vector2( this.position.x -((specList[i].nX *(float) m_specMonster.nMonsterScale) / 100.0f), 
                                                                            this.position.y + ((specList[i].nY *(float) m_specMonster.nMonsterScale) / 100.0f));
                    }
                    else
                    {
                        sePostion = new Vector2( this.position.x +((specList[i].nX *(float) m_specMonster.nMonsterScale) / 100.0f), 
                                                                            this.position.y + ((specList[i].nY *(float) m_specMonster.nMonsterScale) / 100.0f));
                    }                                                   
                    Singleton<DGFXManager>.Instance.PalyFX(specList[i].strPrefabName, sePostion );
                }
                else
                {
                    Vector2 sePostion = new Vector2(specList[i].nX, specList[i].nY);
                    Singleton<DGFXManager>.Instance.PalyFX(specList[i].strPrefabName, sePostion );
                }
            }
        }
    }
    /// <summary>
    /// Starts death. Update then either finishes bosses at once or flies the body off screen.
    /// </summary>
    public void DeathAniRun()
    {
        m_nMonsterActFlag = 5;
        OnRunAnimation();
    }

    /// <summary>
    /// State 9 marks the monster as gone before the parent detaches it. Callers in this class call
    /// DeleteMonster themselves first.
    /// </summary>
    public void EndGame()
    {
        m_nMonsterActFlag = 9;
        parent.RemoveChild(this, true);
    }

    /// <summary>
    /// Ends a death: plays the actor state 5 effects and detaches from the parent. This does not
    /// call DeleteMonster.
    /// </summary>
    void OnMonsterDieFinish(object sender, System.EventArgs e)
    {
        PlayFX(5);
        m_nMonsterActFlag = 9;
        parent.RemoveChild(this, true);
    }

    /// <summary>
    /// Subscribed only for patterns 3 and 5. It spawns nMonsterProjectile at the current x through
    /// the parent UIGame, then starts leaving in state 11.
    /// </summary>
    void OnSummonFinished(object sender, System.EventArgs e)
    {
        (parent as UIGame).CreateSommonMonster(m_specMonster.nMonsterProjectile, m_nMovingType, this.position.x, m_nScore);
        m_nMonsterActFlag = 11;
        OnRunAnimation();

        if(m_specMonster.nMonsterPattenType == 5)
        {
            // Pattern 5 switches side with (side + 1) % 2, so 1 becomes 0 and 2 becomes 1. The
            // monster then carries on through to the far edge instead of turning back.
            m_nMovingType = (m_nMovingType + 1) % 2;
        }
        else
        {
            // 반대 방향으로 간다
            m_sprDeathAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            // The other summoners turn around and walk back toward their own side. Only these four
            // sprites are turned; idle and skill keep their facing.
            m_sprAttackAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprMoveAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprKnockBackAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
        }

    }

    /// <summary>
    /// Ignored unless the monster uses pattern 4. It records the start x and begins the skill dash.
    /// </summary>
    public void SkillAniRun()
    {
        if(m_specMonster.nMonsterPattenType == 4)
        {
            
            m_nMonsterActFlag = 31;
            m_fOldXPostion = this.position.x;
            OnRunAnimation();
        }
    }

    /// <summary>
    /// Attack requests are ignored while already attacking, dying, removed, leaving or running
    /// past. A knockback or a skill state can be cut short by one.
    /// </summary>
    public void AttackAniRun()
    {
        if(m_nMonsterActFlag != 2 && m_nMonsterActFlag != 5 && m_nMonsterActFlag != 9 && m_nMonsterActFlag != 11 && m_nMonsterActFlag != 13)
        {
            m_nMonsterActFlag = 2;
            OnRunAnimation();
        }
    }

    /// <summary>
    /// nHP is shown as given. Knockback fires only when nHP is a multiple of nKnockBackRes: with 3,
    /// HP values 9, 6 and 3 trigger it. nKnockBackRes must be nonzero, since % by zero throws.
    /// </summary>
    public void BeHitMonster( int nHP, int nKnockBack, int nKnockBackRes)
    {
        m_labelMosnterHP.text = string.Format("HP:{0}",nHP);
        if(nHP != 0)
        {
            PlayFX(3);
            if(nHP % nKnockBackRes == 0)
            {
                
                m_nMonsterActFlag = 10;
                m_fOldXPostion = this.position.x;
                OnRunAnimation();
            }
        }
    }

    /// <summary>
    /// Takes one point from the spec's HP and returns true once it reaches 0, or immediately if it
    /// was already 0. On survival the monster is pushed back m_nFPSValue + nMonsterKnockback × 10
    /// px, so 60 FPS with knockback 5 gives 110 px.
    /// </summary>
    public bool OnbeAttacked()
    {
        bool  bDead = false;

        if(m_specMonster.nMonsterHp > 0)
        {
            m_specMonster.nMonsterHp--;
            
            m_labelMosnterHP.text = m_specMonster.nMonsterHp.ToString();
            if(m_specMonster.nMonsterHp <= 0)
            {
                bDead = true;
                m_labelMosnterHP.text = string.Empty;
            }
            else
            {
                if(m_nMovingType == 1)
                {
                    SetPosition(this.position.x - m_nFPSValue - (m_specMonster.nMonsterKnockback * 10), this.position.y);
                }
                else
                {
                    SetPosition(this.position.x + m_nFPSValue + (m_specMonster.nMonsterKnockback * 10), this.position.y);
                }

                
                // An attack in progress is replaced by walking directly, without OnRunAnimation,
                // so only the attack and walk sprites are switched.
                if(m_nMonsterActFlag == 2)
                {
                    RunAction(m_aniMove);
                    m_aniAttack.Stop();
                    m_sprAttackAnimateTarget.visible = false;
                    m_sprMoveAnimateTarget.visible = true;
                    m_bMoveFlag = true;
                    m_nMonsterActFlag = 1;
                }
            }
        }
        else
        {
            return true;
        }

        return bDead;
    }

    /// <summary>
    /// Returns the same state code as GetMonsterState.
    /// </summary>
    public int GetMonsterFlag()
    {
        return m_nMonsterActFlag;
    }

    /// <summary>
    /// Creates the walk animate if InitMonster did not, then forces the walk state without hiding
    /// the other sprites.
    /// </summary>
    public void MoveAniRun()
    {
        if(m_aniMove == null)
        {
            m_aniMove = GLSpriteAnimate.Create(m_sprMoveAnimateTarget, m_animationMove);
        }
        
        RunAction(m_aniMove);
        
        m_bMoveFlag = true;
        m_nMonsterActFlag = 1;
    }

    /// <summary>
    /// Side 2 turns the death, attack and walk sprites by 180°. Side 1 only stores the side and
    /// does not turn them back.
    /// </summary>
    public void SetMoveingType(int nType)
    {
        if(nType == 1)
        {
            m_nMovingType = nType;
        }
        else if(nType == 2)
        {
            m_nMovingType = nType;

            // 반대 방향으로 간다
            m_sprDeathAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprAttackAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
            m_sprMoveAnimateTarget.transform.Rotate(new Vector3(0, 180f, 0));
        }
    }

    /// <summary>
    /// Factory that returns a new instance made through GLUtil.CreateComponent, since the class
    /// uses OnAwake rather than a constructor.
    /// </summary>
    public static UILayerAnimationMonster Create ()
    {
        return GLUtil.CreateComponent<UILayerAnimationMonster>();
    }
}
