/*
 * Drives a scrolling banner: a background slides in from just right of the parent panel's clip
 * region to its centre, then each message label scrolls from just past the right edge to just past
 * the left edge, and when no message remains the background slides off to the left. ShowMarquee
 * starts a cycle. The two move methods shift an object left on each call until it reaches its end
 * point, then stop its component and fire NextMove. AnimStage takes the phase that just finished
 * and sets up the next one, tracked in CurrMoveType. Start and end X values live in shared static
 * fields of MarqueeBgAnim and MarqueeLblAnim. Once the background leaves, lastCoolingTime blocks a
 * restart until MarqueeBgAnim.CoolingTime seconds pass.
 */
using UnityEngine;
using ZensaRix.Res;
using System;
using Welvavex.Logic.UI.Frame;

    //跑马灯的辅助类，需要提供超出左右边界的动画效果。
    public class MarqueeTool
    {
        /// <summary>
        /// Holds the end handler of the component now moving; the move methods invoke it on
        /// arrival, and it is cleared once the background has left.
        /// </summary>
        public NextMoveOperation NextMove;
        /// <summary>
        /// Supplies the next message after a label finishes; ShowMarquee sets it to
        /// MarqueeCallBack.
        /// </summary>
        public AnimationCallBack AnimationCall;
        //CurrMoveType和CurrMar是因为某可变Animation的板块，需要把当前在运动的区分出来，再做正确的调用。
        public MoveType CurrMoveType;
        /// <summary>
        /// Message on screen; AnimStage copies its text to the label and passes it to PlayFinish.
        /// </summary>
        public MarqueeMesData CurrMar;

        /// <summary>
        /// Stamped when the background-out phase ends; ShowMarquee measures the cooldown from it.
        /// </summary>
        public DateTime lastCoolingTime;
        /// <summary>
        /// True from the end of BgOut until a new cycle starts; while set, ShowMarquee restarts
        /// only after the cooldown.
        /// </summary>
        public bool CurrIsCool; 

        //背景框进出，Lbl进出，背景框出去运动的枚举
        public enum MoveType
        {
            BgIn = 1,
            LblInOut = 2,
            BgOut = 3,
            /// <summary>
            /// NoAnim marks an idle marquee; an existing instance starts a new cycle only in this
            /// state.
            /// </summary>
            NoAnim = 4
        }

        public delegate MarqueeMesData AnimationCallBack(MarqueeMesData data);
        public delegate void NextMoveOperation();
        private static MarqueeTool _inst;
        public MarqueeTool()
        {
        }


        //加载单例
        public static MarqueeTool GetInstance()
        {
            // Created on first call; later calls return the same instance.
            if (_inst == null)
            {
                _inst = new MarqueeTool();
            }
            return _inst;
        }


        //获取Lbl出界的坐标
        public float GetLblEndPointX(GameObject game)
        {
            UILabel lab = game.GetComponent(typeof(UILabel)) as UILabel;
            UIPanel panel = game.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
            // Clip centre minus half the clip width puts the clip's left edge, and half the label
            // width more hides the label entirely; centre 0, clip width 800, label 300 gives 0 -
            // 400 - 150 = -550.
            return panel.finalClipRegion.x - panel.finalClipRegion.z / 2 - lab.width / 2;
        }

        //获取背景框出界的坐标
        public float GetBgEndPointX(GameObject game)
        {
            UIPanel panel = game.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
            // Same rule for the background sprite: centre 0, clip width 800, sprite 200 gives
            // -500.
            return panel.finalClipRegion.x - panel.finalClipRegion.z / 2 - game.transform.GetComponent<UISprite>().width / 2;
        }


        //获取背景框进来的坐标
        public float GetBgInPointX(GameObject game)
        {
            UIPanel panel = game.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
            // The background stops at the clip region's centre x.
            return panel.finalClipRegion.x;
        }


        //移动背景框 速度,游戏物体，游戏物体停止的坐标
        public void MoveGameObject(float speed, GameObject game, float maxX)
        {
            // Each call steps left by speed while still right of maxX, so the object can pass maxX
            // by up to one step; with x 5, maxX 0 and speed 10 it moves to -5, and the next call
            // stops it and fires NextMove.
            if (game.transform.localPosition.x > maxX)
            {
                game.transform.localPosition -= new Vector3(speed, 0, 0);
            }
            else
            {
                MarqueeBgAnim mes = game.transform.GetComponent(typeof(MarqueeBgAnim)) as MarqueeBgAnim;
                mes.StartMove = false;
                // NextMove is null once the background-out phase has ended.
                if (NextMove != null)
                {
                    NextMove();
                }
            }


        }


        //移动Lbl
        public void MoveLblGameObject(float speed, GameObject game, float maxX)
        {
            // Same stepping rule as MoveGameObject, but stops the MarqueeLblAnim component.
            if (game.transform.localPosition.x > maxX)
            {
                game.transform.localPosition -= new Vector3(speed, 0, 0);
            }
            else
            {
                MarqueeLblAnim mes = game.transform.GetComponent(typeof(MarqueeLblAnim)) as MarqueeLblAnim;
                mes.StartMove = false;
                if (NextMove != null)
                {
                    NextMove();
                }
            }


        }

        /// <summary>
        /// Ignores the finished message and returns whatever MarqueeData now reports as live, or
        /// null.
        /// </summary>
        MarqueeMesData MarqueeCallBack(MarqueeMesData back)
        {
            return MarqueeData.GetInstance().GetCurrLiveMes();
        }

        //跑马灯的入口
        public void ShowMarquee(GameObject aRootGo)
        {
            GameObject goRoot = aRootGo;

            // Set on the singleton, not necessarily on this instance.
            GetInstance().AnimationCall = new AnimationCallBack(MarqueeCallBack);
            MarqueeMesData mar = MarqueeData.GetInstance().GetCurrLiveMes();
            CurrMar = mar;
            // With no live message nothing starts and no prefab is loaded.
            if (mar == null)
            {
                return;
            }
            // Reuses a marquee already under MarqueeParent; otherwise the prefab is created below.
            if (goRoot.transform.FindChild("Anchor_CT/MarqueeParent").transform.FindChild("Marquee(Clone)") != null)
            {
                TimeSpan sp = DateTime.Now - lastCoolingTime;
             
                // A restart is allowed when not cooling, or once more than CoolingTime seconds
                // have passed since the background left; otherwise the call does nothing and a
                // later call must retry.
                if (!CurrIsCool||(CurrIsCool&&sp.TotalSeconds>MarqueeBgAnim.CoolingTime))
                {
                    if (CurrMoveType == MoveType.NoAnim)  //保证只有，当一个消息结束时才会开始下一个跑马灯。
                    {
                        CurrIsCool = false;
                        goRoot.transform.FindChild("Anchor_CT/MarqueeParent/Marquee(Clone)/BroadCast").gameObject.GetComponent<UILabel>().text = mar.Message;
                        GameObject bg = goRoot.transform.FindChild("Anchor_CT/MarqueeParent/Marquee(Clone)/Background").gameObject;
                        MarqueeBgAnim bgAnim = bg.GetComponent<MarqueeBgAnim>();
                        // Puts the background back at the start point computed when the prefab was
                        // created.
                        bg.transform.localPosition = new Vector3(MarqueeBgAnim.BgStarX, bg.transform.localPosition.y, bg.transform.localPosition.z);
                        bgAnim.StartMove = true;
                        MarqueeBgAnim.EndPointX = GetBgInPointX(bg);
                        CurrMoveType = MoveType.BgIn;
                        // Arriving at the centre fires BgInAnimEnd on the background component.
                        NextMove = bgAnim.BgInAnimEnd;
                    }
                }
     
                return;
            }
            else
            {
                CurrIsCool = false;
                AssetRef asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Marquee.prefab", true);
                GameObject game = (GameObject)GameObject.Instantiate(asset.Asset);
                GameObject lb = game.transform.FindChild("BroadCast").gameObject;
                lb.GetComponent<UILabel>().text = mar.Message;

                GameObject goMarqueeParent = goRoot.transform.FindChild("Anchor_CT/MarqueeParent").gameObject;
                UtilForFrame.AddParent(game, goMarqueeParent.transform);
                GameObject bgg = game.transform.FindChild("Background").gameObject;
                UIPanel panel = lb.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
                // Start point just beyond the right edge: centre plus half the clip width plus
                // half the sprite width; centre 0, clip width 800, sprite 200 gives 500.
                MarqueeBgAnim.BgStarX = panel.finalClipRegion.x + panel.finalClipRegion.z / 2 + bgg.transform.GetComponent<UISprite>().width / 2;
                UILabel lab = lb.GetComponent(typeof(UILabel)) as UILabel;
                // Computed once here from the label's current width and reused for every later
                // message.
                MarqueeLblAnim.LblStarX = panel.finalClipRegion.x + panel.finalClipRegion.z / 2 + lab.width / 2;
                MarqueeBgAnim anim = bgg.GetComponent(typeof(MarqueeBgAnim)) as MarqueeBgAnim;
                bgg.transform.localPosition = new Vector3(MarqueeBgAnim.BgStarX, bgg.transform.localPosition.y, bgg.transform.localPosition.z);
                anim.StartMove = true;
                MarqueeBgAnim.EndPointX = GetBgInPointX(bgg);
                CurrMoveType = MoveType.BgIn;
                NextMove = anim.BgInAnimEnd;

                return;
            }
        }


        //动画阶段
        public void AnimStage(MoveType type, GameObject game)
        {
            // Each case sets up the next phase, its end point and its NextMove.
            switch (type)
            {
                case MoveType.BgIn:
                    // The label is a sibling of the background under the same parent.
                    GameObject lblgame = game.transform.parent.FindChild("BroadCast").gameObject;
                    lblgame.GetComponent<UILabel>().text = CurrMar.Message;
                    lblgame.transform.localPosition = new Vector3(MarqueeLblAnim.LblStarX, lblgame.transform.localPosition.y, lblgame.transform.localPosition.z);
                    lblgame.SetActive(true);
                    MarqueeLblAnim lblanim = lblgame.GetComponent(typeof(MarqueeLblAnim)) as MarqueeLblAnim;
                    lblanim.StartMove = true;
                    // The end point is measured after the new text is set, so a longer message
                    // scrolls further left.
                    MarqueeLblAnim.EndPointX = GetLblEndPointX(lblgame);
                    CurrMoveType = MoveType.LblInOut;
                    NextMove = lblanim.LblAnimEnd;
                    // The message is reported as played as soon as its label starts scrolling.
                    MarqueeData.GetInstance().PlayFinish(CurrMar);
                    break;
                case MoveType.LblInOut:
                    if (AnimationCall != null)
                    {
                        // A non-null result reuses the label and stays in LblInOut, so messages
                        // keep scrolling until none is left.
                        MarqueeMesData nextMar = AnimationCall(CurrMar);
                        if (nextMar != null)
                        {
                            CurrMar = nextMar;
                            MarqueeData.GetInstance().PlayFinish(CurrMar);
                            GameObject newGame = game.transform.parent.FindChild("BroadCast").gameObject;
                            newGame.SetActive(true);
                            newGame.transform.localPosition = new Vector3(MarqueeLblAnim.LblStarX, newGame.transform.localPosition.y, newGame.transform.localPosition.z);
                            newGame.GetComponent<UILabel>().text = CurrMar.Message;
                            MarqueeLblAnim lblanimNext = newGame.GetComponent(typeof(MarqueeLblAnim)) as MarqueeLblAnim;
                            lblanimNext.StartMove = true;
                            MarqueeLblAnim.EndPointX = GetLblEndPointX(newGame);
                            CurrMoveType = MoveType.LblInOut;
                            NextMove = lblanimNext.LblAnimEnd;
                        }
                        else
                        {
                            // No message left: the background slides off to the left.
                            GameObject bg = game.transform.parent.FindChild("Background").gameObject;
                            MarqueeBgAnim anim = bg.GetComponent(typeof(MarqueeBgAnim)) as MarqueeBgAnim;
                            anim.StartMove = true;
                            MarqueeBgAnim.EndPointX = GetBgEndPointX(bg);
                            CurrMoveType = MoveType.BgOut;
                            NextMove = anim.BgOutAnimEnd;
                        }
                    }


                    break;
                case MoveType.BgOut:
                    // Back to idle, so ShowMarquee can start again after the cooldown.
                    CurrMoveType = MoveType.NoAnim;
                    NextMove = null;
                    lastCoolingTime = DateTime.Now;
                    CurrIsCool = true;
                    break;
                default:
                    break;



            }

        }

    }
