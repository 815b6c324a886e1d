// The stage prefabs of the object system: enemies, enemy shots, items and effects, made with
// EngineHost.CreatePrefab under the names the code and the stage scripts pass to ObjGen. Art is
// blank; each prefab carries the values its script would set (HP, rects, attributes, speeds), and
// the few that wait on a script to end get a short one.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Script commands (the format ObjAnm reads).
	const int CmdEnd = 0;
	const int CmdWait = 15;
	const int CmdObj = 17;
	const int CmdObj2 = 256;

	/// <summary>
	/// Adds every object prefab to the stage's PrefabCollect.
	/// </summary>
	public static void AddObjectPrefabs(PrefabCollect pc)
	{
		List<GameObject> list = new List<GameObject>(pc.m_Prefabs ?? new GameObject[0]);

		// Enemies.
		// The attacks (5) last 30 steps; the boss variant of 2G (8) flies off at speed 1.
		wgObjEnSt2F st2f = Enemy<wgObjEnSt2F>("ObjEnSt2F", 3, 24, 24);
		Script(st2f, new int[0], null, null, null, null, new int[]{ CmdWait, 30 }, null, null);
		list.Add(st2f.gameObject);
		wgObjEnSt2G st2g = Enemy<wgObjEnSt2G>("ObjEnSt2G", 3, 24, 24);
		Script(st2g, new int[0], null, null, null, null, new int[]{ CmdWait, 30 }, null, null, new int[]{ CmdObj2, 2, F(1) });
		list.Add(st2g.gameObject);
		// Its dead step (3) drifts on until its script releases it.
		wgObjEnSt2H st2h = Enemy<wgObjEnSt2H>("ObjEnSt2H", 4, 24, 32);
		Script(st2h, new int[0], null, null, Vanish(30), null, null);
		list.Add(st2h.gameObject);
		// The steps that wait on their script get one: the pair of shots every 90 steps, then off
		// at half HP; the UFO's hover, warp and attack (halted) with a falling shot; the runner's
		// speed and facing (to the centre), slide and shot; the common ones sway.
		wgObjEnSt3C st3c = Enemy<wgObjEnSt3C>("ObjEnSt3C", 8, 32, 32);
		Script(st3c, new string[0], null, null, null, null, new int[]{ CmdWait, 90, 768, 1, (int)wgObjCharacter.AtbBit.Anm3, 1, Rel(-6) }, Concat(Spd(1), Vanish(300)));
		list.Add(st3c.gameObject);
		wgObjEnSt3D st3d = Enemy<wgObjEnSt3D>("ObjEnSt3D", 4, 32, 16);
		Script(st3d, new[]{ "ObjEnSt3DShot" }, null, null, null, null, Concat(new int[]{ CmdWait, 30 }, Step(5)), new int[]{ CmdWait, 120 }, new int[]{ CmdWait, 16 }, Concat(Concat(Spd(0), Fall(0)), Concat(Spawn(0, 0, -8), new int[]{ CmdWait, 30 })));
		list.Add(st3d.gameObject);
		wgObjEnSt4A st4a = Enemy<wgObjEnSt4A>("ObjEnSt4A", 2, 16, 32);
		Script(st4a, new[]{ "ObjEnShotNormal" }, Concat(Spd(1.5f), new int[]{ 773, 1 }), null, null, null, null, null, Concat(new int[]{ CmdWait, 10 }, Step(8)), null, null, null, Shot(0, 1, 2));
		list.Add(st4a.gameObject);
		wgObjEnSt6_1D st6d = Enemy<wgObjEnSt6_1D>("ObjEnSt6_1D", 6, 32, 32);
		Script(st6d, Sway());
		list.Add(st6d.gameObject);
		wgObjEnSt7A st7a = Enemy<wgObjEnSt7A>("ObjEnST7A", 4, 24, 24);
		Script(st7a, Sway());
		list.Add(st7a.gameObject);
		// Shot down, it drifts off sinking for 120 steps.
		wgObjEnSt7ShipA shipA = Enemy<wgObjEnSt7ShipA>("ObjEnSt7ShipA", 12, 64, 32);
		Script(shipA, new int[0], null, null, new int[]{ CmdObj2, 4, F(-0.02f), CmdWait, 120 }, null, null, null);
		list.Add(shipA.gameObject);
		// Dropped by the Stage 7 ship: falls for 60 steps, then leaves a Stage 7 enemy on the scroll layer.
		wgObjEnSt7ShipC7Agen agen = Enemy<wgObjEnSt7ShipC7Agen>("ObjEnSt7ShipC7Agen", 4, 24, 24);
		agen.m_Acc = new Vector3(0, -0.0625f, 0);
		Script(agen, new int[0], new int[]{ CmdWait, 60 });
		list.Add(agen.gameObject);
		// Waiting (4) starts the run (6) as the Stage 7 ship's does; each run drops a shot, and
		// runs 6 and 10 take turns at two speeds.
		wgObjEnSt8Boss boss8 = Enemy<wgObjEnSt8Boss>("ObjEnSt8Boss", 200, 32, 48, wgObjCharacter.AtbBit.Boss);
		int[] run = Concat(Spawn(0, 0, 0), new int[]{ CmdWait, 120 });
		Script(boss8, new[]{ "ObjEnSt8BossShot" }, null, null, null, null, Concat(Spd(1), Step(6)), null, Concat(run, Concat(Spd(2), Step(10))), null, null, null, Concat(run, Concat(Spd(1), Step(6))));
		list.Add(boss8.gameObject);
		// Moves in, then holds; every 90 steps it flashes for 30 and fires its spiral.
		wgObjEnSt8D st8d = Enemy<wgObjEnSt8D>("ObjEnSt8D", 10, 32, 32);
		Palette(st8d.gameObject, wgObjPaletteAnm.MODE.St8_3);
		Script(st8d, new string[0], null, null, null, null, Concat(Spd(-1), new int[]{ CmdWait, 30, CmdObj2, 0, 0, CmdObj, 0, 5 }), new int[]{ CmdWait, 90, 768, 1, (int)wgObjCharacter.AtbBit.Anm3, CmdWait, 30, 768, 0, (int)wgObjCharacter.AtbBit.Anm3 });
		list.Add(st8d.gameObject);

		wgObjEnSt7Scroll scroll = Enemy<wgObjEnSt7Scroll>("ObjEnSt7Scroll", 1, 0, 0, wgObjCharacter.AtbBit.Clear | wgObjCharacter.AtbBit.Map);
		// The layer (object 900) the Stage 7 enemies ride; it wraps only on positive speeds.
		scroll.m_ID = 900;
		scroll.m_ScrollSpd = new Vector3(0.25f, 0, 0);
		scroll.m_ScrollSpdMax = new Vector3(128, 0, 0);
		list.Add(scroll.gameObject);
		wgObjEnSt7NapGake gake = Enemy<wgObjEnSt7NapGake>("ObjEnSt7NapGake", 1, 0, 0, wgObjCharacter.AtbBit.Clear | wgObjCharacter.AtbBit.Map);
		gake.ScrollDummy = Part("ScrollDummy", gake.gameObject);
		// Animation 1 (started by the stage script) slides it in, then starts the vertical scroll.
		Script(gake, new int[0], Concat(Step(1), Concat(new int[]{ CmdWait, 1200 }, Concat(Step(2), Concat(new int[]{ CmdWait, 750 }, Step(3))))));
		list.Add(gake.gameObject);

		list.Add(Boss3());
		list.Add(Boss4());
		list.Add(Ship7C());

		// Enemy shots. The falling shots attack for 16 steps after landing, then go (the pair of
		// Stage 3 falls by its script, 2 a step, until it is on the ground). Shot down, they go 8
		// steps into their dead step (3).
		wgObjCharacter.AtbBit noHit = wgObjCharacter.AtbBit.Lasso | wgObjCharacter.AtbBit.Player;
		wgObjEnSt3CShot cshot = Enemy<wgObjEnSt3CShot>("ObjEnST3CShot", 1, 8, 8, noHit);
		cshot.m_AtkRect = new Rect(0, 0, 8, 8);
		Script(cshot, new int[0], null, null, Vanish(8), Concat(new int[]{ CmdObj2, 10, F(-2), CmdWait, 1, 785, 8, StageGround, Rel(-8), Rel(1), 770, 4, F(0) }, Vanish(16)));
		list.Add(cshot.gameObject);
		list.Add(Falling<wgObjEnSt3BossShot>("ObjEnST3DBossShot", 5, 0).gameObject);
		list.Add(Falling<wgObjEnSt3BossShot>("ObjEnDynamite", 5, 0).gameObject);
		list.Add(Falling<wgObjEnSt3DShot>("ObjEnSt3DShot", 5, 0).gameObject);
		wgObjEnSt8BossShot up = Falling<wgObjEnSt8BossShot>("ObjEnSt8BossShot", 6, 4f);
		// Step 5 comes back down.
		Script(up, new int[0], null, null, Vanish(8), null, Fall(-4f), Vanish(16));
		list.Add(up.gameObject);
		list.Add(Enemy<wgObjEnShotNormal>("ObjEnShotNormal", 1, 6, 6, noHit).gameObject);
		wgObjEnShotNormal bossShot = Enemy<wgObjEnShotNormal>("ObjEnST3BossShot", 1, 6, 6, noHit);
		// Held by the boss for 30 steps, then dropped.
		Script(bossShot, new int[0], null, null, null, Concat(new int[]{ CmdWait, 30 }, Fall(-3f)), null);
		list.Add(bossShot.gameObject);
		foreach (GameObject go in list)
		{
			wgObjEnemy shot = go.GetComponent<wgObjEnShot>();
			if (shot && shot.m_AtkRect.width == 0) { shot.m_AtkRect = new Rect(0, 0, 8, 8); }
		}

		// Items.
		// Collected, the score shown (20..23) and the bill's (8) rise for 30 steps and are released.
		wgObjItem item = Enemy<wgObjItem>("ObjItem", 1, 16, 16, wgObjCharacter.AtbBit.Clear | wgObjCharacter.AtbBit.Shot);
		int[][] itemAnims = new int[24][];
		itemAnims[20] = itemAnims[21] = itemAnims[22] = itemAnims[23] = Vanish(30);
		Script(item, itemAnims);
		list.Add(item.gameObject);
		wgObjItemBill bill = Enemy<wgObjItemBill>("ObjItemBill", 1, 16, 8, wgObjCharacter.AtbBit.Clear);
		int[][] billAnims = new int[9][];
		billAnims[8] = Vanish(30);
		Script(bill, billAnims);
		list.Add(bill.gameObject);
		list.Add(Enemy<wgObjItemCollBag>("ObjItemCollBag", 1, 24, 24, wgObjCharacter.AtbBit.Clear).gameObject);
		// The money bag bursts into bills as it comes.
		wgObjItemCollBag money = Enemy<wgObjItemCollBag>("ObjItemCollBagMoney", 1, 24, 24, wgObjCharacter.AtbBit.Clear);
		money.m_Money = true;
		list.Add(money.gameObject);
		list.Add(Enemy<wgObjItemCarrier>("ObjItemCarrier", 4, 32, 24).gameObject);

		// Effects.
		list.Add(Effect<wgObjEffOld>("ObjEffOld").gameObject);
		list.Add(Effect<wgObjEffNew>("ObjEffNew").gameObject);
		list.Add(Effect<wgObjEffFlash>("ObjEffFlash").gameObject);
		list.Add(Effect<wgObjEffTileLight>("ObjEffTileLight").gameObject);
		list.Add(Effect<wgObjEnSt7ShipEff>("ObjEnSt7ShipEff").gameObject);
		list.Add(Effect<wgObjEffYakyou>("ObjEffYakyou").gameObject);
		wgObjParticle particle = Effect<wgObjParticle>("ObjEffParticle");
		// Released when its one second is over.
		ParticleSystem ps = particle.gameObject.AddComponent<ParticleSystem>();
		ps.loop = false;
		ps.duration = 1;
		list.Add(particle.gameObject);

		pc.m_Prefabs = list.ToArray();
	}

	static T Effect<T>(string name) where T : wgObjEffect
	{
		GameObject go = EngineHost.CreatePrefab(name);
		MeshRenderer mr = go.AddComponent<MeshRenderer>();
		mr.material = Mat();
		SFCGSpriteRenderer sr = go.AddComponent<SFCGSpriteRenderer>();
		sr.m_Renderer = mr;
		T obj = go.AddComponent<T>();
		obj.m_SpriteRenderer = sr;
		return obj;
	}

	static T Enemy<T>(string name, float hp, int w, int h, wgObjCharacter.AtbBit atb = wgObjCharacter.AtbBit.Init) where T : wgObjEnemy
	{
		T obj = Effect<T>(name);
		obj.m_HP = hp;
		obj.m_AtbBit = atb;
		obj.m_BBoxRect = new Rect(0, h / 2, w, h);
		if (w > 0 && h > 0)
		{
			obj.m_DefRectArray = new Rect[] { new Rect(0, h / 2, w, h) };
		}
		return obj;
	}

	// A shot that falls by gravity (or flies at startSpd) and vanishes 16 steps after landing in
	// step landStep.
	static T Falling<T>(string name, int landStep, float startSpd) where T : wgObjEnShot
	{
		T obj = Enemy<T>(name, 1, 8, 8, wgObjCharacter.AtbBit.Lasso | wgObjCharacter.AtbBit.Player);
		obj.m_Spd = new Vector3(0, startSpd, 0);
		obj.m_Acc = new Vector3(0, -0.0625f, 0);
		int[][] anims = new int[landStep + 1][];
		anims[0] = new int[0];
		anims[3] = Vanish(8);
		anims[landStep] = Vanish(16);
		Script(obj, anims);
		return obj;
	}

	static GameObject Part(string name, GameObject parent)
	{
		GameObject go = EngineHost.CreatePrefab(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T PartObj<T>(string name, GameObject parent, float hp) where T : wgObjEnemy
	{
		T obj = Enemy<T>(name, hp, 16, 16);
		obj.transform.parent = parent.transform;
		return obj;
	}

	static void Palette(GameObject go, wgObjPaletteAnm.MODE mode)
	{
		wgObjPaletteAnm pal = go.AddComponent<wgObjPaletteAnm>();
		pal.m_Mode = mode;
		pal.m_SorceTex = Tex();
		pal.m_TargetTex = new RenderTexture(1, 1, 0);
		pal.m_WhiteTex = Tex();
		pal.m_SFCPalDrawTextureShader = Shader.Find("Blank");
	}

	// Stage 3 boss: a body and a two-link tail, with the palette animation.
	static GameObject Boss3()
	{
		wgObjEnSt3Boss boss = Enemy<wgObjEnSt3Boss>("ObjEnSt3Boss", 400, 64, 64, wgObjCharacter.AtbBit.Boss);
		Palette(boss.gameObject, wgObjPaletteAnm.MODE.St3_Boss);
		// Animations 0..15. It comes down for 180 steps (4); each phase starts with 60 steps (6, 7),
		// phase 2 halts 60 (8); phase 3 sends flares for 30 (9, Anm2), then flashes and halts 30
		// in every 120 (10, Anm3). The last of the death, 15 (the explosion), leaves a particle
		// and ends in the release.
		int[][] anims = new int[16][];
		anims[4] = new int[]{ CmdWait, 180 };
		anims[6] = anims[7] = anims[8] = new int[]{ CmdWait, 60 };
		anims[9] = new int[]{ 768, 1, (int)wgObjCharacter.AtbBit.Anm2, CmdWait, 30, 768, 0, (int)wgObjCharacter.AtbBit.Anm2 };
		anims[10] = new int[]{ CmdWait, 90, 768, 1, (int)wgObjCharacter.AtbBit.Anm3, CmdWait, 30, 768, 0, (int)wgObjCharacter.AtbBit.Anm3, 1, Rel(-11) };
		anims[15] = Concat(new int[]{ 1028, 0, 0, 0, 0, 0, 0, 0, 0, StrMark, Rel(5), 0, 0, 0, 0 }, Vanish(60));
		Script(boss, new[]{ "ObjEffParticle" }, anims);
		wgObjEnemy body = PartObj<wgObjEnemy>("Body", boss.gameObject, 1);
		body.m_AtbBit = wgObjCharacter.AtbBit.Clear | wgObjCharacter.AtbBit.Shot | wgObjCharacter.AtbBit.Bomb;
		boss.m_ObjBody = body;
		GameObject prev = boss.gameObject;
		for (int i = 0; i < 2; i++)
		{
			wgObjEnSt3BossTail tail = PartObj<wgObjEnSt3BossTail>("Tail" + i, boss.gameObject, 1);
			tail.m_AtbBit = wgObjCharacter.AtbBit.Clear | wgObjCharacter.AtbBit.Shot | wgObjCharacter.AtbBit.Bomb;
			tail.m_ObjPrev = prev;
			tail.m_ObjBoss = boss;
			tail.m_TailAnm = 4;
			prev = tail.gameObject;
		}
		return boss.gameObject;
	}

	// Stage 4 boss: two legs, a head and two hands, with the palette animation.
	static GameObject Boss4()
	{
		wgObjEnSt4Boss boss = Enemy<wgObjEnSt4Boss>("ObjEnSt4Boss", 300, 64, 64, wgObjCharacter.AtbBit.Boss);
		Palette(boss.gameObject, wgObjPaletteAnm.MODE.St4_Boss);
		// One animation a step (0..10); dead (3) ends in the release. A stomp or guard lasts 60
		// steps; the shot (9) raises the head, fires and lowers it.
		int[][] anims = new int[11][];
		anims[3] = Vanish(60);
		anims[7] = anims[8] = anims[10] = new int[]{ CmdWait, 60 };
		anims[9] = Concat(new int[]{ CmdObj2, 5, F(1), CmdWait, 20 }, Concat(Shot(0, 1, 2), new int[]{ CmdObj2, 5, F(-1) }));
		Script(boss, new[]{ "ObjEnShotNormal" }, anims);
		wgObjEnSt4BossAshi legL = PartObj<wgObjEnSt4BossAshi>("AshiL", boss.gameObject, 1);
		wgObjEnSt4BossAshi legR = PartObj<wgObjEnSt4BossAshi>("AshiR", boss.gameObject, 1);
		legR.m_DFlagHRev = true;
		foreach (wgObjEnSt4BossAshi leg in new[] { legL, legR })
		{
			leg.m_ObjBoss = boss;
			leg.m_AtbBit = wgObjCharacter.AtbBit.Clear | wgObjCharacter.AtbBit.Shot | wgObjCharacter.AtbBit.Bomb;
		}
		// Each leg stands (4), then stomps in turn at its two kinds of places (7, 8).
		int[][] legAnims = new int[9][];
		legAnims[4] = legAnims[8] = Concat(new int[]{ CmdWait, 60 }, Step(7));
		legAnims[7] = Concat(new int[]{ CmdWait, 60 }, Step(8));
		Script(legL, legAnims);
		Script(legR, legAnims);
		boss.m_ObjAshiL = legL;
		boss.m_ObjAshiR = legR;
		boss.m_ObjHead = Effect<wgObjEffect>("Head");
		boss.m_ObjHead.transform.parent = boss.transform;
		boss.m_ObjHandL = Effect<wgObjEffect>("HandL");
		boss.m_ObjHandL.transform.parent = boss.transform;
		boss.m_ObjHandR = Effect<wgObjEffect>("HandR");
		boss.m_ObjHandR.transform.parent = boss.transform;
		return boss.gameObject;
	}

	// Stage 7 ship with two guns, with the palette animation.
	static GameObject Ship7C()
	{
		wgObjEnSt7ShipC ship = Enemy<wgObjEnSt7ShipC>("ObjEnSt7ShipC", 60, 128, 48, wgObjCharacter.AtbBit.Boss);
		Palette(ship.gameObject, wgObjPaletteAnm.MODE.St7_3BossOff);
		// Animations 0..8. Waiting (4) moves on to the slow approach (5) at once, and that after
		// 60 steps to the start (6), which comes in for 180; dead (3) sinks, then is released.
		int[][] anims = new int[9][];
		anims[3] = Vanish(120);
		anims[4] = Step(5);
		anims[5] = Concat(new int[]{ CmdWait, 60 }, Step(6));
		anims[6] = new int[]{ CmdWait, 180 };
		// Each turn of the patrol (7, 8) drops an enemy spawner.
		anims[7] = anims[8] = Spawn(0, 0, -16);
		Script(ship, new[]{ "ObjEnSt7ShipC7Agen" }, anims);
		ship.m_ObjGun = new wgObjEnSt7ShipCGun[2];
		// Each gun's shot (animations 7..11, one for each way it aims) fires at the nearest player.
		int[][] gunAnims = new int[13][];
		gunAnims[7] = gunAnims[8] = gunAnims[9] = gunAnims[10] = gunAnims[11] = Shot(0, 1, 2);
		for (int i = 0; i < 2; i++)
		{
			wgObjEnSt7ShipCGun gun = PartObj<wgObjEnSt7ShipCGun>("Gun" + i, ship.gameObject, 8);
			Script(gun, new[]{ "ObjEnShotNormal" }, gunAnims);
			gun.m_St7ShipC = ship;
			gun.transform.localPosition = new Vector3(i == 0 ? -32 : 32, -16, -1);
			ship.m_ObjGun[i] = gun;
		}
		// Its effects, one of each kind, each looping two sprites in its own animation.
		int[][] effAnims = new int[5][];
		for (int t = 1; t < 5; t++) { effAnims[t] = new int[]{ 16, t * 2, CmdWait, 8, 16, t * 2 + 1, CmdWait, 8, 1, Rel(-9) }; }
		foreach (wgObjEnSt7ShipEff.AnmType t in Enum.GetValues(typeof(wgObjEnSt7ShipEff.AnmType)))
		{
			wgObjEnSt7ShipEff eff = Effect<wgObjEnSt7ShipEff>("Eff" + t);
			eff.transform.parent = ship.transform;
			eff.m_AnmType = t;
			Script(eff, effAnims);
		}
		return ship.gameObject;
	}

	// Marks in a script: Rel(k) is the index k ints on from the mark itself (jumps and the next
	// command of a spawn), Str(i) the string pair of name i (names go before the table).
	const int RelMark = int.MinValue + 0x10000;
	const int StrMark = int.MinValue + 0x20000;
	static int Rel(int k) { return RelMark + k; }

	// Gives the object an animation table: anims[n] is animation n (null for an empty one).
	static void Script(wgObjBase obj, params int[][] anims) { Script(obj, new string[0], anims); }

	static void Script(wgObjBase obj, string[] names, params int[][] anims)
	{
		List<int> buf = new List<int>{ 0, 0 };
		int[] pair = new int[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			byte[] b = System.Text.Encoding.ASCII.GetBytes(names[i].PadRight((names[i].Length / 4 + 1) * 4, '\0'));
			pair[i] = buf.Count;
			buf.Add(buf.Count + 2);
			buf.Add(buf.Count + 1 + b.Length / 4);
			for (int j = 0; j < b.Length; j += 4) { buf.Add(BitConverter.ToInt32(b, j)); }
		}
		buf[1] = buf.Count * 4;
		int code = buf.Count + anims.Length;
		List<int> body = new List<int>();
		for (int i = 0; i < anims.Length; i++)
		{
			buf.Add((code + body.Count) * 4);
			foreach (int v in anims[i] ?? new int[0])
			{
				int at = code + body.Count;
				body.Add(v >= StrMark && v < StrMark + names.Length ? pair[v - StrMark] : v >= RelMark - 0x1000 && v < RelMark + 0x1000 ? at + v - RelMark : v);
			}
			body.Add(CmdEnd);
		}
		buf.AddRange(body);
		AnmIntArray data = ScriptableObject.CreateInstance<AnmIntArray>();
		data.m_IntBuf = buf.ToArray();
		obj.m_AnmData = data;
		obj.m_AnmTblNum = 1;
	}

	static int F(float v) { return BitConverter.ToInt32(BitConverter.GetBytes(v), 0); }

	// Sets the x speed (objcmd2 0).
	static int[] Spd(float spd) { return new int[]{ CmdObj2, 0, F(spd) }; }

	static int[] Step(int n) { return new int[]{ CmdObj, 0, n }; }

	// Steps 4 and 5 walk a quarter a step one way and the other, 60 steps each.
	static int[][] Sway()
	{
		return new int[][]{ null, null, null, null, Concat(Spd(0.25f), Concat(new int[]{ CmdWait, 60 }, Step(5))), Concat(Spd(-0.25f), Concat(new int[]{ CmdWait, 60 }, Step(4))) };
	}

	// @set: makes name n at the offset (y up), with the next command right after it.
	static int[] Spawn(int n, int x, int y) { return new int[]{ 1024, 0, 0, x, -y, -1, 0, 0, 0, 0, StrMark + n, Rel(2), 0 }; }

	// @shot: fires name n at the pattern's target and speed.
	static int[] Shot(int n, int pat, int spd) { return new int[]{ 1025, 0, 0, 0, -16, -1, 0, 0, pat, spd, StrMark + n, Rel(1) }; }

	// Sets the y speed (objcmd2 1).
	static int[] Fall(float spd) { return new int[]{ CmdObj2, 1, F(spd) }; }

	// Waits n steps, then releases (objcmd 4).
	static int[] Vanish(int n) { return new int[]{ CmdWait, n, CmdObj, 4, 0 }; }

	static int[] Concat(int[] a, int[] b)
	{
		int[] r = new int[a.Length + b.Length];
		a.CopyTo(r, 0);
		b.CopyTo(r, a.Length);
		return r;
	}
}
