/*
 * Builds the Game scene in one pass. It fills a shared name-to-template dictionary with effects,
 * coins, traffic cars and hazards, then wires generators, the HUD, the end menu, the player's cars
 * and the camera to those entries. Order matters because every lookup reads pool by name: an entry
 * must be added before any car, generator or the RecycleAllResources setup asks for it, or the
 * indexer throws KeyNotFoundException. The dictionary is static, so Game clears it before
 * refilling it on each load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Example.Stage;

namespace Example
{
    /// <summary>The "Game" scene: the road, the traffic and its pools, the player's cars, the HUD and the end menu.</summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Maps a key to a template object. The keys are the names given to Effect, EnemyCar and
        /// Meteor, plus the direct assignments in Game. Later setup reads them back with the
        /// indexer, which throws on a key not yet added.
        /// </summary>
        public static readonly Dictionary<string, GameObject> pool = new Dictionary<string, GameObject>();

        /// <summary>A one-shot effect: pooled ones go back to their pool after a while, others remove themselves.</summary>
        static GameObject Effect(string name, bool pooled)
        {
            // The callback picks one of three lifetimes. A pooled effect whose name starts with
            // Explode_ gets AutoRecycle with a Wreck child as its ExplodeCar. Any other pooled
            // effect is recycled after 1 s, and a non-pooled one destroys itself after 1 s. For
            // example, Effect("Sparks", true) takes the second branch and Effect("CarExplode",
            // false) the third.
            GameObject e = Prefab(name, go =>
            {
                if (pooled && name.StartsWith("Explode_")) go.AddComponent<AutoRecycle>().ExplodeCar = Obj("Wreck", go.transform);
                else if (pooled) go.AddComponent<AutoRecycleByTime>().DestroyTime = 1;
                else go.AddComponent<AutoDestroyTime>().LastTime = 1;
            });
            // Only pooled effects are keyed by name here; a non-pooled one is only returned,
            // unless the caller stores it, as Game does for Explode_ItemCar.
            if (pooled) pool[name] = e;
            return e;
        }

        /// <summary>
        /// Tags the object, adds a box collider of the given size and a rigidbody that is kinematic
        /// only when asked, and returns the same object so calls can be chained.
        /// </summary>
        static GameObject Box(GameObject go, string tag, Vector3 size, bool kinematic = false)
        {
            go.tag = tag;
            go.AddComponent<BoxCollider>().size = size;
            go.AddComponent<Rigidbody>().isKinematic = kinematic;
            return go;
        }

        /// <summary>A traffic car; pooled ones are named as their pool key.</summary>
        static CarEnemyControl EnemyCar(string name, EnemyCarType type, string tag, float speed, int coinMin, int coinMax, string[] explodes, Action<CarEnemyControl> more = null)
        {
            // Setup reads pool for each explode name and for HitEffect, so those must already be
            // registered. Each car also gets its own non-pooled LuZhangDown and DestroyFire
            // effects. The optional callback runs last, after every shared field is set, so it can
            // override any of them.
            CarEnemyControl car = Prefab<CarEnemyControl>(name, c =>
            {
                // The collider size follows the tag: Car gets the smaller box, and any other tag
                // (BigCar or BoxCar here) the larger one.
                Box(c.gameObject, tag, tag == "Car" ? new Vector3(0.45f, 0.3f, 0.22f) : new Vector3(0.9f, 0.4f, 0.28f));
                c.gameObject.AddComponent<AutoRecycle>();
                c.TheEnemyCarType = type;
                c.MinSpeedX = speed;
                // The top speed is 2.5 times the base, so a base of 3 gives a range of 3 to 7.5.
                c.MaxSpeedX = speed * 2.5f;
                c.CoinCountMin = coinMin;
                c.CoinCountMax = coinMax;
                // One crash effect per name, taken from pool in the order given.
                c.CarCrashEffects = explodes.Select(e => pool[e]).ToArray();
                c.HitEffect = pool["HitEffect"];
                c.LuZhangDown = new[] { Effect("LuZhangDown", false) };
                c.DestroyFire = Effect("DestroyFire", false);
                if (more != null) more(c);
            }, "TheItem", "SpeedUpLeft", "SpeedUpRight");
            // Stored after setup so that generators and RecycleAllResources can find it by name.
            pool[name] = car.gameObject;
            return car;
        }

        /// <summary>A car carrying an item that flies to the player when the car is hit.</summary>
        static GameObject ItemCar(string name, eItemType item)
        {
            // All item cars share one profile: tag Car, base speed 2.5, 1 to 3 coins and
            // Explode_ItemCar, which Game registers before any call here.
            return EnemyCar(name, EnemyCarType.ItemCar, "Car", 2.5f, 1, 3, new[] { "Explode_ItemCar" }, c =>
            {
                // The item child is named after its type, so eItemType.Magnet gives MagnetItem.
                // Its kinematic rigidbody and small collider take part in collisions without
                // physics moving the item, and it sits 0.3 above the car.
                MoveTo m = Add<MoveTo>(item + "Item", c.transform, x => x.CurItemType = item);
                m.gameObject.AddComponent<Rigidbody>().isKinematic = true;
                m.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
                m.transform.localPosition = new Vector3(0, 0.3f, 0);
                c.TheItem = m.gameObject;
            }).gameObject;
        }

        /// <summary>
        /// Shared setup for the generators tied to one GamingState. Every prefab name is looked up
        /// in pool, and GenCDFloat is a third of the base interval (cd 3 gives 1). Spawns range
        /// from -0.35 to 0.35 on Z, with GenPositionZArrow set to -0.2, 0 and 0.2. Game passes null
        /// for cars on the LuZhang, meteor and FeiDie generators.
        /// </summary>
        static GeneratePrefabLogic Generator(string name, GamingState state, float cd, EnemyManager cars, params string[] prefabs)
        {
            return Add<GeneratePrefabLogic>(name, null, g =>
            {
                g.EffectGamingState = state;
                g.PrefabObjs = prefabs.Select(p => pool[p]).ToArray();
                g.GenCD = cd;
                g.GenCDFloat = cd / 3;
                g.GenPositonZMin = -0.35f;
                g.GenPositonZMax = 0.35f;
                g.CarManager = cars;
                g.GenPositionZArrow = new[] { -0.2f, 0f, 0.2f };
            }, "YunShiWarning", "CarManager");
        }

        static GameObject Meteor(string name, string tag)
        {
            // Each call makes its own YunShiExplode template, which removes itself 1 s after use.
            // The root holds a Meteor child with YunShi, a Shadow sibling it targets, and a
            // kinematic collider under the meteor carrying the given tag.
            GameObject explode = Prefab<YunShiExplode>("YunShiExplode", e => e.gameObject.AddComponent<AutoDestroyTime>().LastTime = 1).gameObject;
            return pool[name] = Prefab(name, root =>
            {
                Add<YunShi>("Meteor", root.transform, y =>
                {
                    y.YunShiExplode = explode;
                    y.TargetShadow = Obj("Shadow", root.transform).transform;
                    GameObject collider = Box(Obj("MeteorCollider", y.transform), tag, new Vector3(0.2f, 0.2f, 0.2f), true);
                    y.YunShiCollider = collider.GetComponent<BoxCollider>();
                }, "Target");
            });
        }

        public static void Game()
        {
            Persistent();
            // Added only when DEBUG_SWITCHES lists DebugPlayerCarSpeed.
            if (Switched("DebugPlayerCarSpeed")) Add<DebugPlayerCarSpeed>("DebugPlayerCarSpeed");
            AudioBtnController audio = Audio();
            OpenBox box = BoxPrefab();
            TaskManager missions = Missions(box);
            // Cleared after the audio, box and mission setup, none of which reads pool, and before
            // the first registration. Entries from an earlier Game load would otherwise remain in
            // the static dictionary.
            pool.Clear();

            // Pools and prefabs
            GameObject sparks = Effect("Sparks", true);
            // Registered at this point because every EnemyCar call reads pool["HitEffect"].
            Effect("HitEffect", true);
            pool["CoinGold"] = Prefab<GoldControl>("CoinGold", g => g.Sparks = sparks).gameObject;
            pool["CoinSilver"] = Prefab<GoldControl>("CoinSilver", g => g.Sparks = sparks).gameObject;
            string[] explodes = { "Explode_EnemyTank1", "Explode_EnemyTank2", "Explode_Bus", "Explode_HuoChe", "Explode_JingChe", "Explode_KaChe1", "Explode_KaChe2",
                "Explode_MianBaoChe_A", "Explode_MianBaoChe_A2", "Explode_MianBaoChe_B", "Explode_MianBaoChe_B2", "Explode_Normal_A", "Explode_Normal_A2",
                "Explode_Normal_B", "Explode_Normal_B2", "Explode_Normal_C", "Explode_Normal_C2", "Explode_Normal_D", "Explode_Normal_D2",
                "Explode_ShiXiChe1", "Explode_ShiXiChe2", "Explode_YunChaoChe_A", "Explode_YunChaoChe_B" };
            // Every name here starts with Explode_, so each gets AutoRecycle with a Wreck child.
            // Every explode name an EnemyCar call below lists must appear in this array.
            foreach (string e in explodes) Effect(e, true);
            // Not pooled, so it removes itself after 1 s instead of recycling. It is still keyed
            // here because EnemyCar looks up the crash effects that ItemCar names.
            pool["Explode_ItemCar"] = Effect("Explode_ItemCar", false);
            // Normal_A to Normal_D each pair with two explode effects of their own; A uses
            // Explode_Normal_A and Explode_Normal_A2.
            foreach (string n in new[] { "A", "B", "C", "D" })
                EnemyCar("Car_Normal_" + n, EnemyCarType.Normal, "Car", 3, 1, 3, new[] { "Explode_Normal_" + n, "Explode_Normal_" + n + "2" });
            foreach (string n in new[] { "A", "B" })
                EnemyCar("Car_MianBaoChe_" + n, EnemyCarType.Normal, "Car", 3, 1, 4, new[] { "Explode_MianBaoChe_" + n, "Explode_MianBaoChe_" + n + "2" });
            // The two JingChe variants share a profile. One follows the player; the other speeds
            // itself up and gets its own SpeedUpLeft and SpeedUpRight emitters.
            EnemyCar("Car_JingChe", EnemyCarType.JingChe, "Car", 3.5f, 2, 4, new[] { "Explode_JingChe" }, c => c.IsFollowPlayer = true);
            EnemyCar("Car_JingCheSmart", EnemyCarType.JingChe, "Car", 3.5f, 2, 4, new[] { "Explode_JingChe" }, c =>
            {
                c.IsSelfSpeedUp = true;
                c.SpeedUpLeft = Add<ParticleEmitter>("SpeedUpLeft", c.transform);
                c.SpeedUpRight = Add<ParticleEmitter>("SpeedUpRight", c.transform);
            });
            EnemyCar("Car_ShiXiChe", EnemyCarType.Normal, "Car", 4, 1, 3, new[] { "Explode_ShiXiChe1", "Explode_ShiXiChe2" });
            EnemyCar("Car_YunChaoChe", EnemyCarType.YunChaoChe, "Car", 3, 5, 10, new[] { "Explode_YunChaoChe_A", "Explode_YunChaoChe_B" });
            // Same profile as Car_YunChaoChe; only IsAutoMoveZ differs.
            EnemyCar("Car_YunChaoCheSmart", EnemyCarType.YunChaoChe, "Car", 3, 5, 10, new[] { "Explode_YunChaoChe_A", "Explode_YunChaoChe_B" }, c => c.IsAutoMoveZ = true);
            EnemyCar("Car_Bus", EnemyCarType.BigCar, "BigCar", 2.5f, 2, 5, new[] { "Explode_Bus" });
            EnemyCar("Car_HuoChe", EnemyCarType.BigCar, "BigCar", 2.5f, 2, 5, new[] { "Explode_HuoChe" });
            EnemyCar("Car_KaChe", EnemyCarType.DaKaChe, "BoxCar", 2.5f, 5, 10, new[] { "Explode_KaChe1", "Explode_KaChe2" });
            EnemyCar("Car_EnemyTank", EnemyCarType.Tank, "BoxCar", 2, 10, 20, new[] { "Explode_EnemyTank1", "Explode_EnemyTank2" });
            // Kept in a local so that it can be appended to Gen_Normal's list directly; it is also
            // in pool as ItemCar_Magnet.
            GameObject magnetCar = ItemCar("ItemCar_Magnet", eItemType.Magnet);
            // GasCar holds two item cars, blue carrying MP and yellow carrying Fuel, each also
            // registered in pool under its own name. The player cars get the GasCar template
            // itself.
            GameObject gasCar = Prefab<GasCarAutoChoose>("GasCar", g =>
            {
                g.GasCarBlue = ItemCar("GasCarBlue", eItemType.MP);
                g.GasCarYellow = ItemCar("GasCarYellow", eItemType.Fuel);
            }).gameObject;
            pool["FeiDie"] = Box(Prefab<FeiDieControl>("FeiDie", f => f.OrigSpeed = new Vector3(1, 0, 0)).gameObject, "FeiDie", new Vector3(0.5f, 0.2f, 0.5f), true);
            // The two meteor kinds differ only in pool key and collider tag, YunShi or YunShiBlue.
            Meteor("YunShi", "YunShi");
            Meteor("YunShi_Blue", "YunShiBlue");
            // LuZhang_A to LuZhang_D are kinematic, tagged LuZhang and get AutoDestroy rather than
            // a recycle component.
            foreach (string n in new[] { "A", "B", "C", "D" })
                pool["LuZhang_" + n] = Prefab<LuZhangControl>("LuZhang_" + n, l =>
                {
                    Box(l.gameObject, "LuZhang", new Vector3(0.1f, 0.3f, 0.3f), true);
                    l.gameObject.AddComponent<AutoDestroy>();
                }).gameObject;

            // This must come after every registration above. Each public GameObject field of
            // RecycleAllResources is filled from pool by a key derived from its name, so a field
            // with no matching key throws here.
            Add<RecycleAllResources>("RecycleAllResources", null, r =>
            {
                foreach (System.Reflection.FieldInfo f in typeof(RecycleAllResources).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                {
                    // Three field names have fixed keys. A name starting with EnemyCar_ drops that
                    // 9-character prefix, gains Car_, and has Tank widened to EnemyTank:
                    // EnemyCar_Tank maps to Car_EnemyTank, and EnemyCar_Normal_A to Car_Normal_A.
                    // Any other field uses its own name as the key.
                    string key = f.Name == "Spark_Coin" ? "Sparks" : f.Name == "Coin_Silver" ? "CoinSilver" : f.Name == "Coin_Gold" ? "CoinGold"
                        : f.Name.StartsWith("EnemyCar_") ? "Car_" + f.Name.Substring(9).Replace("Tank", "EnemyTank") : f.Name;
                    f.SetValue(r, pool[key]);
                }
            });

            // The road
            GameObject[] scenery = Enumerable.Range(0, 5).Select(i => Prefab<ChangJing>(i < 4 ? "ChangJing" + i : "SuiDao", c =>
            {
                c.SubChangJing = new[] { Obj("Part0", c.transform).transform, Obj("Part1", c.transform).transform };
                c.OneLoopLength = 10.5f;
            }).gameObject).ToArray();
            Add<ChangJingGenerator>("ChangJingGenerator", null, g =>
            {
                // The first four become the normal pieces, and SuiDao is assigned as
                // CorssChangJing.
                g.NormalChangJings = scenery.Take(4).ToArray();
                g.CorssChangJing = scenery[4];
            }, "FirstChangJing");
            // Makes three road pieces with LoopCount 3. The next loop finds them by these names
            // and places them at X 0, 5.16 and 10.32.
            for (int i = 0; i < 3; i++) Obj("Road" + i).AddComponent<EndlessRoad>().LoopCount = 3;
            for (int i = 0; i < 3; i++) Find("Road" + i).transform.position = new Vector3(i * 5.16f, 0, 0);

            // Traffic and hazards
            EnemyManager cars = Add<EnemyManager>("EnemyManager");
            // The always-on traffic generator: eleven pooled cars by name plus the magnet item
            // car, spawned every 2.5 with GenCDFloat 1 and IsGenZConverse set. It is built
            // directly rather than through Generator and sets no EffectGamingState.
            Add<GeneratePrefabLogic>("Gen_Normal", null, g =>
            {
                g.IsAlwaysGenerate = true;
                g.PrefabObjs = new[] { "Car_Normal_A", "Car_Normal_B", "Car_Normal_C", "Car_Normal_D", "Car_MianBaoChe_A", "Car_MianBaoChe_B",
                    "Car_Bus", "Car_HuoChe", "Car_KaChe", "Car_YunChaoChe", "Car_YunChaoCheSmart" }.Select(p => pool[p]).Concat(new[] { magnetCar }).ToArray();
                g.GenCD = 2.5f;
                g.GenCDFloat = 1;
                g.GenPositonZMin = -0.35f;
                g.GenPositonZMax = 0.35f;
                g.IsGenZConverse = true;
                g.CarManager = cars;
            }, "YunShiWarning");
            // Only the generators that spawn traffic cars get the EnemyManager; the others pass
            // null.
            Generator("Gen_LuZhang", GamingState.LuZhang, 1.5f, null, "LuZhang_A", "LuZhang_B", "LuZhang_C", "LuZhang_D");
            Generator("Gen_JingChe", GamingState.JingChe, 2, cars, "Car_JingChe");
            Generator("Gen_JingCheSmart", GamingState.JingCheSmart, 2, cars, "Car_JingCheSmart");
            // A meteor comes after its warning's 1 s slide, so they come no closer than that.
            Generator("Gen_YunShi", GamingState.YunShi, 5, null, "YunShi", "YunShi_Blue").YunShiWarning = Obj("YunShiWarning");
            Generator("Gen_Tank", GamingState.Tank, 3, cars, "Car_EnemyTank");
            // The 1000 passed here is replaced on the next line, which sets both GenCD and
            // GenCDFloat to 0.5. The X offsets and the height that follow apply to this generator
            // alone.
            GeneratePrefabLogic ufo = Generator("Gen_FeiDie", GamingState.FeiDie, 1000, null, "FeiDie");
            ufo.GenCD = ufo.GenCDFloat = 0.5f;
            ufo.GenPositonXForward = -3;
            ufo.GenPositonXForwardMax = -2;
            ufo.GenPositionY = 0.3f;
            Generator("Gen_ShiXiChe", GamingState.ShiXiChe, 3, cars, "Car_ShiXiChe");
            // The tutorial's road has no distance, so its generators count time.
            GeneratePrefabLogic[] guide =
            {
                Generator("Gen_GuideNormal", GamingState.Normal, 1, cars, "Car_Normal_A", "Car_Normal_B", "Car_Normal_C", "Car_Normal_D"),
                Generator("Gen_GuideFly", GamingState.Guide_FlyPress, 1, cars, "Car_Normal_A", "Car_Normal_B"),
                Generator("Gen_GuideUFO", GamingState.Guide_UFO, 1000, null, "FeiDie"),
            };
            // The chained assignment sets both IsGenByTime and IsGuidMode on all three tutorial
            // generators.
            foreach (GeneratePrefabLogic g in guide) g.IsGuidMode = g.IsGenByTime = true;
            // The fly tutorial spawns only at Z 0.
            guide[1].IsGenPositionZFixed = true;
            guide[1].GenPositionZArrow = new[] { 0f };
            GeneratePrefabLogic guideUfo = guide[2];
            // As with Gen_FeiDie, the 1000 interval is overwritten, here to 1 for both values.
            guideUfo.GenCD = guideUfo.GenCDFloat = 1;
            guideUfo.GenPositonXForward = -3;
            guideUfo.GenPositonXForwardMax = -2;
            // The meteor shower reuses the YunShi template from pool.
            Add<GenerateLiuXingYu>("MeteorShower", null, g => g.usePrefab = pool["YunShi"]);

            // HUD, end menu
            ComboLineControl comboLine = Add<ComboLineControl>("ComboLine", null, c => c.ChangeColors = new[] { new Color(0, 1, 0), new Color(0, 1, 1), new Color(1, 1, 0), new Color(1, 0, 0) });
            // An empty Boxes array, so the completed-task popup holds no reward boxes.
            Task completed = Add<Task>("CompleteTaskShow", null, t => { t.Boxes = new OpenBox[0]; t.IsInitMove = false; });
            // The HUD refers to the mission manager, combo line and audio controller made above,
            // so those must exist before this setup runs.
            GameUIManager hud = Add<GameUIManager>("GameUI", null, g =>
            {
                g.isNeedAP = true;
                g.TaskMan = missions;
                g.ComboLine = comboLine;
                g.CompleteTaskShow = completed;
                g.theAudioBtnController = audio;
            });
            UIControl ui = Add<UIControl>("UI", null, u =>
            {
                // Ten distance marker templates, DistanceMark0 to DistanceMark9, each removing
                // itself through AutoDestroy.
                u.DistanceShowGround = Enumerable.Range(0, 10).Select(i => Prefab("DistanceMark" + i, m => m.AddComponent<AutoDestroy>())).ToArray();
                // A copy of the reward box template, reparented under UI, becomes GuideEndBox.
                u.GuideEndBox = ((GameObject)UnityEngine.Object.Instantiate(box.gameObject)).GetComponent<OpenBox>();
                u.GuideEndBox.transform.parent = u.transform;
                u.FeiDieDistance = Add<SpriteText>("FeiDieDistance", u.transform);
            });
            EndMenuControl end = Add<EndMenuControl>("EndMenu", null, e =>
            {
                e.isNeedAP = true;
                e.TaskMan = missions;
                // CoinText creates its objects at the root, so the loop below moves the four
                // counters under the end menu.
                e.TotalCoinText = CoinText("EndTotalCoin");
                e.ThisTimeCoinText = CoinText("EndThisTimeCoin");
                e.totalCoinTextGold = CoinText("EndTotalGold");
                e.thisTimeCoinTextGold = CoinText("EndThisTimeGold");
                foreach (CoinTextChange c in new[] { e.TotalCoinText, e.ThisTimeCoinText, e.totalCoinTextGold, e.thisTimeCoinTextGold }) c.transform.parent = e.transform;
            });

            Add<HighScoreController>("RankPanel", null, h => h.pgRankPanel = Obj("pgRankPanel", h.transform));
            // Hides the panel child created just above.
            Hide("RankPanel/pgRankPanel");

            // The player's cars, their shells and blades, and the camera that follows them
            GameObject shell = Prefab<TankBulletControl>("TankBullet", t =>
            {
                // The shell is a rigidbody child under gravity whose own child carries the
                // kinematic collider tagged Bullet. The explosion is a non-pooled effect.
                t.BulletObj = Obj("Shell", t.transform).AddComponent<Rigidbody>();
                t.BulletObj.useGravity = true;
                Box(Obj("ShellCollider", t.BulletObj.transform), "Bullet", new Vector3(0.1f, 0.1f, 0.1f), true);
                t.BulletExplode = Effect("BulletExplode", false);
            }).gameObject;
            GameObject laser = Prefab("Laser", l =>
            {
                // Non-kinematic, so it moves at 12 units per second along X until it is removed
                // after 1.5 s.
                Box(l, "Laser", new Vector3(0.3f, 0.2f, 0.1f)).GetComponent<Rigidbody>().velocity = new Vector3(12, 0, 0);
                l.AddComponent<AutoDestroyTime>().LastTime = 1.5f;
            });
            // One player car per CarType value 0 to 8, named Player_ plus the enum name. All start
            // inactive, and the camera rig gets their transforms in that order.
            Transform[] playerCars = new Transform[9];
            for (int i = 0; i < 9; i++)
            {
                CarControl car = Add<CarControl>("Player_" + (CarType)i, null, c =>
                {
                    Box(c.gameObject, "Player", new Vector3(0.5f, 0.3f, 0.25f));
                    c.gameObject.AddComponent<RefreshDistance>();
                    // Each car gets fresh non-pooled LuZhangDown and CarExplode effects, while the
                    // shell, laser and GasCar templates are shared by all nine.
                    c.LuZhangDown = new[] { Effect("LuZhangDown", false) };
                    c.GasCar = gasCar;
                    c.EndMenu = end.gameObject;
                    c.TheUIControl = ui;
                    c.SpeedParticle = Add<SpeedParticleControl>("SpeedParticle", c.transform);
                    c.DeadEffect = Effect("CarExplode", false);
                    c.TankBullet = shell;
                    c.Laser = laser;
                }, "DeadEffect");
                playerCars[i] = car.transform;
                car.gameObject.SetActive(false);
            }
            // The camera is created inside this setup and parented under the rig at local X -1.
            // The rig's own Offset is -0.6 on X, and its height is fixed at 1.
            Add<CameraSmoothFollow>("CameraRig", null, f =>
            {
                f.AllPlayerCars = playerCars;
                f.IsUseForCamera = true;
                f.YFixedValue = 1;
                f.IsYFixed = true;
                f.Offset = new Vector3(-0.6f, 0, 0);
                f.ComboLine = comboLine.gameObject;
                f.OpenCar = Obj("OpenCar").AddComponent<Animation>();
                f.OpenCar.length = 2;
                Camera cam = MainCamera();
                cam.gameObject.AddComponent<CameraInGameControlPortrait>();
                cam.transform.parent = f.transform;
                cam.transform.localPosition = new Vector3(-1, 0, 0);
            }, "FeiDie");
            // Hidden last, once the objects these paths name have been created.
            Hide("EndMenu", "GameUI/OpenExplosion", "UI/signAddFuel");
        }
    }
}
