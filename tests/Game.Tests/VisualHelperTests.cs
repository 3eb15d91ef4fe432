/*
 * Exercises assorted rendering and UI helpers, each test building its objects in code and checking
 * the resulting state. Role assembly on a skeleton, UI resources shared through ResourceManager
 * reference counts, ProtocolBind naming, RichText layout, TweenEvent queues and the model fade,
 * shader and shadow helpers are checked directly. Zip archives written with SharpCompress are read
 * back with SharpZipLib to confirm their contents. Logged captures Debug messages raised during an
 * action, for the tests that check logging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Lua;
using SharpCompress.Archive;
using SharpCompress.Common;
using UI;
using UnityEngine;
using Xunit;
using ZipArchive = SharpCompress.Archive.Zip.ZipArchive;

public class VisualHelperTests : GameTest
{
	/// <summary>
	/// The transparent shader that the packer's clothes change and the fade helpers put on
	/// materials.
	/// </summary>
	const string AlphaShader = "DoubleSide/Transparent/DiffuseAlpha";

	/// <summary>
	/// The handler is removed in finally, so a failing assertion inside the action cannot leave it
	/// collecting later messages. Log types are dropped and only message text is kept.
	/// </summary>
	static List<string> Logged(Action action)
	{
		List<string> log = new List<string>();
		Action<LogType, string> add = (t, m) => log.Add(m);
		Debug.logged += add;
		try { action(); }
		finally { Debug.logged -= add; }
		return log;
	}

	[Fact]
	public void PlayerPackerBuildsARoleOnTheSkeletonWithPartsActionsAndWeapon()
	{
		// The body part's renderer is skinned to its own copies of the skeleton's bones, as an imported model is.
		Transform prefab = ((GameObject)Resources.Load("Player/Bones/Bone1/1_1_Body")).transform;
		prefab.Find("Body").GetComponent<SkinnedMeshRenderer>().bones = new[] { prefab.Find("Bip01"), prefab.Find("Bip01/Bip01 Spine") };
		GameObject hero = new GameObject("Hero") { layer = 5 };
		hero.transform.position = new Vector3(1, 2, 3);
		new GameObject("root").transform.parent = hero.transform;

		PlayerPacker packer = PlayerPacker.getInstance();
		// The last argument is the weapon type, as read back from SetPlayer.
		GameObject root = packer.BuildRole(hero, "1_1", 0, 100);
		Engine.RunFrames(1);

		// The built root replaces the hero's placeholder "root" child and takes the hero's
		// position.
		Assert.Equal(new[] { root.transform }, hero.transform.Cast<Transform>());
		Assert.Equal(hero.transform.position, root.transform.position);
		Assert.Equal(100, root.GetComponent<SetPlayer>().WeaponType);
		// The hero's layer 5 reaches every transform, inactive ones included, because of the true
		// argument.
		Assert.All(root.GetComponentsInChildren<Transform>(true), t => Assert.Equal(5, t.gameObject.layer));
		// The first child under Bip01 is skipped; the four parts follow it in this order.
		Assert.Equal(new[] { "Hair", "Head", "Body", "Foot" }, root.transform.Find("Bip01").Cast<Transform>().Skip(1).Select(t => t.name));
		SkinnedMeshRenderer body = root.GetChildByName("Body").GetComponent<SkinnedMeshRenderer>();
		// The body's bones point into the built skeleton, not the prefab's own copies.
		Assert.Equal(new[] { root.transform.Find("Bip01"), root.transform.Find("Bip01/Bip01 Spine") }, body.bones);
		Animation anim = root.GetComponent<Animation>();
		Assert.True(anim.IsPlaying("idle"));
		Assert.Equal(WrapMode.Loop, anim["run"].wrapMode);
		Transform palm = root.GetChildByName("s_r_palm").transform;
		Assert.Equal("100(Clone)", palm.GetChild(0).name);

		packer.ChangeWeapon(root, "s_r_palm", 100);
		packer.ChangeClothes(root, "Body", "hero_red");
		Engine.RunFrames(1);

		// Changing to the same weapon still leaves one weapon under the palm, not two.
		Assert.Equal(1, palm.childCount);
		// Changing clothes switches the body material to the alpha shader and the named texture.
		Assert.Equal(AlphaShader, body.material.shader.name);
		Assert.Equal("hero_red", body.material.mainTexture.name);
	}

	[Fact]
	public void PlayerPackerBuildsNothingFromBadBoneInfo()
	{
		GameObject hero = new GameObject("Hero");
		new GameObject("root").transform.parent = hero.transform;
		PlayerPacker packer = PlayerPacker.getInstance();
		List<string> log = Logged(() =>
		{
			// A null hero, an empty or underscore-less bone string and an unknown entry each
			// return null. Only two of the four calls log "build to exception".
			Assert.Null(packer.BuildRole(null, "1_1"));
			Assert.Null(packer.BuildRole(hero, ""));
			Assert.Null(packer.BuildRole(hero, "11"));
			Assert.Null(packer.BuildRole(hero, "1_9"));
		});

		Engine.RunFrames(1);
		Assert.Equal(2, log.Count(l => l.StartsWith("build to exception")));
		// After a frame, the hero has no children at all, so even its placeholder root is gone.
		Assert.Equal(0, hero.transform.childCount);
	}

	[Fact]
	public void UIResourcesAreSharedByReferenceCount()
	{
		ResourceManager manager = ResourceManager.GetInstance();
		ResourceImage first = new ResourceImage { uiAtlasName = "Atlas", uiSprite = new GameObject("A").AddComponent<UISprite>() };
		ResourceImage second = new ResourceImage { uiAtlasName = "Atlas", uiSprite = new GameObject("B").AddComponent<UISprite>() };
		first.Load();
		second.Load();
		// Both images share the manager's atlas, so the count reaches 2.
		Assert.Same(manager.GetUIAtlas("Atlas").atlas, first.uiSprite.atlas);
		Assert.Equal(2, second.refUIAtlas.refCount);
		// Releasing one image clears its sprite's atlas, but the manager keeps the entry while the
		// other image holds it.
		first.unLoad();
		Assert.Null(first.uiSprite.atlas);
		Assert.Same(second.refUIAtlas, manager.GetUIAtlas("Atlas"));
		second.unLoad();
		// The last release drops the entry, so a later lookup returns a different object.
		Assert.NotSame(second.refUIAtlas, manager.GetUIAtlas("Atlas"));

		ResourceLabel label = new ResourceLabel { uiFontName = "Font", uiLabel = new GameObject("L").AddComponent<UILabel>() };
		ResourceLabel plain = new ResourceLabel { uiLabel = new GameObject("P").AddComponent<UILabel>() };
		label.Load();
		plain.Load();
		Assert.Same(manager.GetUIFont("Font").font, label.uiLabel.bitmapFont);
		// A label with no font name gets the manager's default true-type font instead of a bitmap
		// font.
		Assert.Same(manager.defaultFont, plain.uiLabel.trueTypeFont);

		ResourcePopList pop = new ResourcePopList { uiFontName = "Font", uiAtlasName = "Atlas", popList = new GameObject("Pop").AddComponent<UIPopupList>() };
		pop.Load();
		Assert.Same(manager.GetUIAtlas("Atlas").atlas, pop.popList.atlas);
		pop.unLoad();
		Assert.Null(pop.popList.atlas);
		// The pop list's release brings its atlas entry's count to 0.
		Assert.Equal(0, pop.refUIAtlas.refCount);
		ResourcePopList plainPop = new ResourcePopList { uiAtlasName = "Atlas", popList = new GameObject("PlainPop").AddComponent<UIPopupList>() };
		plainPop.Load();
		plainPop.unLoad();
		// A pop list without a font name still releases its atlas entry on unLoad.
		Assert.NotSame(plainPop.refUIAtlas, manager.GetUIAtlas("Atlas"));

		ResourceAnimationClip clip = new ResourceAnimationClip { uiClipName = "Clip", ani = new GameObject("C").AddComponent<Animation>() };
		// The clip may already be counted earlier, so only the increase by one is checked.
		int before = manager.GetUIAnimationClip("Clip").refCount;
		clip.Load();
		Assert.Equal("Clip", clip.ani.clip.name);
		Assert.Equal(before + 1, clip.refUIClip.refCount);
	}

	[Fact]
	public void UnknownUIResourceNamesLeaveTheWidgetsAsTheyWere()
	{
		UIAtlas atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
		ResourceImage image = new ResourceImage { uiAtlasName = "NoAtlas", uiSprite = new GameObject("S").AddComponent<UISprite>() };
		image.uiSprite.atlas = atlas;
		ResourceLabel label = new ResourceLabel { uiFontName = "NoFont", uiLabel = new GameObject("L").AddComponent<UILabel>() };
		ResourceAnimationClip clip = new ResourceAnimationClip { uiClipName = "NoClip", ani = new GameObject("C").AddComponent<Animation>() };

		image.Load();
		label.Load();
		clip.Load();

		// Unknown names change nothing: the sprite keeps its atlas, the label gets no bitmap font
		// and no clip is added.
		Assert.Same(atlas, image.uiSprite.atlas);
		Assert.Null(label.uiLabel.bitmapFont);
		Assert.Equal(0, clip.ani.GetClipCount());
	}

	[Fact]
	public void ProtocolBindNamesItsPathBindsItsKeyAndNormalisesTheReturnType()
	{
		GameObject uiRoot = new GameObject("UI Root (3D)"), panel = new GameObject("Panel"), button = new GameObject("Button");
		uiRoot.transform.parent = new GameObject("Scene").transform;
		panel.transform.parent = uiRoot.transform;
		button.transform.parent = panel.transform;
		ProtocolBind bind = button.AddComponent<ProtocolBind>();

		bind.EComponentName = "UILabel";
		bind.SetFullName();
		bind.EProtocolName = "LoginReq";
		bind.SetBindKey();
		bind.SetBindLuaState(ResourceManager.MainUIState);

		// The name joins the objects below "UI Root (3D)" with the component name, using
		// underscores. Scene and the UI root itself are left out.
		Assert.Equal("Panel_Button_UILabel", bind.fullName);
		Assert.Equal("LoginReq", bind.bingProKey);
		Assert.Same(ResourceManager.MainUIState, bind.GetBindLuaState());
		// Cases: empty becomes "List|", an int getter becomes "number|Value", and a String getter
		// is left as it is.
		foreach (string[] c in new[] { new[] { "", "List|" }, new[] { "get|int|Value", "number|Value" }, new[] { "get|String|Name", "get|String|Name" } })
		{
			bind.EComponentName_Fun = c[0];
			bind.SetReturnType();
			Assert.Equal(c[1], bind.EComponentName_Fun);
		}
	}

	[Fact]
	public void RichTextLaysOutLabelsAndEmoticonsInWrappedRows()
	{
		RichText text = Engine.Build<RichText>();
		UIWidget widget = text.gameObject.AddComponent<UIWidget>();
		widget.width = 200;
		widget.height = 40;
		// The extra sprite has a left border, so it is drawn sliced.
		text.mAtlas.spriteList.Add(new UISpriteData { name = "11", borderLeft = 2 });
		text.mStrChatMsg = "hello::01abcdefghijklmnopqrstuvwxyz::16::02::03";

		Engine.RunFrames(1);

		// The 26-letter run is split across two rows to fit the 200 px width.
		Assert.Equal(new[] { "hello", "abcdefghijkl", "mnopqrstuvwxyz" }, text.GetComponentsInChildren<UILabel>().Select(l => l.text));
		UISprite[] sprites = text.GetComponentsInChildren<UISprite>();
		Assert.Equal(new[] { "11", "tubiao_zhucheng_2", "tubiao_001", "tubiao_baoguo_1" }, sprites.Select(s => s.spriteName));
		Assert.Equal(UISprite.Type.Sliced, sprites[0].type);
		Assert.Equal(new Vector3(-95, -33, 0), sprites[3].transform.localPosition);
		// The widget's height grows from 40 to 64 to hold the rows.
		Assert.Equal(64, widget.height);
	}

	[Fact]
	public void TweenEventRunsQueuedTweensAfterTheirDelayAndCallsLua()
	{
		Game.LuaState lua = new Game.LuaState();
		// OnMoved counts calls, and Moved reports whether it ran exactly twice.
		lua.DoString("moved = 0 function OnMoved() moved = moved + 1 end function Moved() return moved == 2 end");
		TweenEvent tween = Engine.Build<TweenEvent>();
		tween.AddAction(new TweenEvent.TweenItem { type = TweenEvent.ActonType.Action_Move, action = new TweenEvent.MoveAction { to = new Vector3(5, 0, 0) }, duration = 0.5f, runDelay = 0.2f, callLuaFun = "OnMoved", LuaState = lua.L });
		// Due in the same frame as the first move: it runs after it on the shared tweener.
		tween.AddAction(new TweenEvent.TweenItem { type = TweenEvent.ActonType.Action_Move, action = new TweenEvent.MoveAction { to = new Vector3(10, 0, 0) }, duration = 0.5f, runDelay = 0.2f, callLuaFun = "OnMoved", LuaState = lua.L });
		tween.AddAction(new TweenEvent.TweenItem { type = TweenEvent.ActonType.Action_Scale, action = new TweenEvent.ScaleAction { from = Vector3.one, to = new Vector3(2, 2, 2) }, duration = 0.3f, runDelay = 0.5f });

		Engine.RunFrames(3);
		// Three frames are shorter than the 0.2 s delay, so no position tween exists yet.
		Assert.Null(tween.GetComponent<TweenPosition>());
		Engine.RunFor(1.5f);

		// The second move runs after the first and wins with x = 10. Both callbacks ran, and the
		// queue is empty.
		Assert.Equal(new Vector3(10, 0, 0), tween.transform.localPosition);
		Assert.Equal(new Vector3(2, 2, 2), tween.transform.localScale);
		Assert.Empty(tween.tweenList);
		lua.CallFunc("Moved", 1);
		Assert.True(lua.PopBoolean());
	}

	[Fact]
	public void ModelsFadeWhitenAndTakeShadersShadowsAndDrawOrder()
	{
		ObjectAlphaTo fade = Engine.Build<ObjectAlphaTo>();
		MeshRenderer swapped = fade.gameObject.AddComponent<MeshRenderer>();
		MeshRenderer sword = new GameObject("Sword").AddComponent<MeshRenderer>();
		SkinnedMeshRenderer body = new GameObject("Body").AddComponent<SkinnedMeshRenderer>();
		sword.transform.parent = body.transform.parent = fade.transform;
		sword.material.mainTexture = new Texture2D { name = "sword" };
		UIWidget hpBar = new GameObject("HP").AddComponent<UIWidget>();
		ShaderSet shaderSet = Engine.Build<ShaderSet>();
		MeshRenderer tinted = shaderSet.gameObject.AddComponent<MeshRenderer>();
		tinted.material.SetColor("_Color", Color.red);
		ShadowLookAt lookAt = Engine.Build<ShadowLookAt>();
		Component queue = Engine.Build(Engine.FindType("SZUIRenderQueueToWidget"));
		MeshRenderer effect = queue.gameObject.AddComponent<MeshRenderer>();
		// The widgets are set and a cached renderer is gone before the first frame.
		fade.InitArray();
		fade.setUiWidgetList(new[] { hpBar });
		UnityEngine.Object.Destroy(swapped);
		Engine.RunFrames(1);

		// setAlpha reaches both the UI widgets and the material colours, and it moves the skinned
		// body onto the alpha shader.
		fade.setAlpha(0.5f);
		Assert.Equal(0.5f, hpBar.alpha);
		Assert.Equal(0.5f, sword.material.GetColor("_Color").a);
		Assert.Equal(AlphaShader, body.material.shader.name);
		// Fading from 0.5 to 0 for one second leaves both the materials and the widget at alpha 0.
		fade.RenderALphaTo(0.5f, 0f);
		Engine.RunFor(1f);
		Assert.Equal(0f, body.material.GetColor("_Color").a);
		Assert.Equal(0f, hpBar.alpha);
		// ToWhite swaps the main texture for "white", and ToDefault puts the original back.
		fade.ToWhite();
		Assert.Equal("white", sword.material.mainTexture.name);
		fade.ToDefault();
		Assert.Equal("sword", sword.material.mainTexture.name);

		// ShaderSet moves its renderer onto the alpha shader and resets _Color from red to white.
		Assert.Equal(AlphaShader, tinted.material.shader.name);
		Assert.Equal(Color.white, tinted.material.GetColor("_Color"));
		Assert.Equal(71f, lookAt.transform.eulerAngles.x, 3);
		Assert.Equal(6000, effect.sharedMaterial.renderQueue);

		ShadowMapManager shadowMap = Engine.Build<ShadowMapManager>();
		Matrix4x4 projection = Matrix4x4.identity, view = Matrix4x4.identity;
		projection[0, 0] = 2f;
		view[0, 3] = 3f;
		shadowMap.light.projectionMatrix = projection;
		shadowMap.light.worldToCameraMatrix = view;
		Engine.Send(shadowMap, "OnPreRender");
		Assert.Same(shadowMap.shadowMap, Shader.GetGlobalTexture("_x_shadowMap"));
		// Light VP is projection times view, so entry [0,3] is 2 × 3 = 6.
		Assert.Equal(6f, Shader.GetGlobalMatrix("_x_lightVP")[0, 3]);

		CharacterShadow shadow = new GameObject("Hero").AddComponent<CharacterShadow>();
		CharacterShadowHelper helper = new GameObject("ChildCamProjector").AddComponent<CharacterShadowHelper>();
		helper.transform.parent = shadow.transform;
		// A pre-cull followed by a post-render counts as one drawn shadow.
		Engine.Send(helper, "OnPreCull");
		Engine.Send(helper, "OnPostRender");
		Assert.Equal(1, shadow.drawnCount);

		GameObject view3d = new GameObject("View");
		// The view is inactive while the chase target is set, so the target is in place when it
		// activates.
		view3d.SetActive(false);
		UIScrollView scroll = view3d.AddComponent<UIScrollView>();
		UIPanel target = new GameObject("Target").AddComponent<UIPanel>();
		view3d.AddComponent<UI_ChaseScrollView>().m_ChaseTarget = target.gameObject;
		view3d.SetActive(true);
		scroll.Scroll(50f);
		Engine.RunFrames(1);
		// Scrolling by 50 moves the target up by 50, and the clip offset moves by -50 to keep its
		// content still.
		Assert.Equal(new Vector3(0, 50, 0), target.transform.position);
		Assert.Equal(new Vector2(0, -50), target.clipOffset);
	}

	[Fact]
	public void ListItemLinksItsRowWhenTheIndexChanges()
	{
		cUIScrollListBase row = new GameObject("Row").AddComponent<cUIScrollListBase>();
		UIListItem item = new UIListItem { Target = row.gameObject };
		UIListItem same = new UIListItem { Target = row.gameObject, Index = 3 };

		item.SetIndex(3);
		// "same" already has index 3, so setting 3 again does not relink, and the row keeps the
		// first item.
		same.SetIndex(3);

		Assert.Same(item, row.ListItem);
	}

	[Fact]
	public void WritableArchivesAddFilesAndSaveInEveryForm()
	{
		string dir = Path.Combine(Folder, "files"), extra = Path.Combine(Folder, "extra.txt");
		Directory.CreateDirectory(Path.Combine(dir, "sub"));
		File.WriteAllText(Path.Combine(dir, "a.txt"), "alpha");
		File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "beta");
		File.WriteAllText(extra, "extra");
		// One delegate per SaveTo overload: stream, path, CompressionInfo, FileInfo and FileInfo
		// with CompressionInfo.
		Action<ZipArchive, string>[] saves =
		{
			(zip, file) => { using (FileStream s = File.Create(file)) zip.SaveTo(s, CompressionType.Deflate); },
			(zip, file) => zip.SaveTo(file, CompressionType.Deflate),
			(zip, file) => zip.SaveTo(file, new CompressionInfo { Type = CompressionType.Deflate }),
			(zip, file) => zip.SaveTo(new FileInfo(file), CompressionType.Deflate),
			(zip, file) => zip.SaveTo(new FileInfo(file), new CompressionInfo { Type = CompressionType.Deflate }),
		};

		foreach (Action<ZipArchive, string> save in saves)
		{
			// Each pass overwrites the same output file.
			string file = Path.Combine(Folder, "out.zip");
			using (ZipArchive zip = ZipArchive.Create())
			{
				zip.AddAllFromDirectory(dir);
				zip.AddEntry("extra.txt", extra);
				save(zip, file);
			}
			using (ZipFile read = new ZipFile(file))
			{
				Dictionary<string, string> entries = read.Cast<ZipEntry>().ToDictionary(e => e.Name, e => new StreamReader(read.GetInputStream(e)).ReadToEnd());
				// Directory entries are named relative to the folder with "/" separators, and the
				// extra file keeps its given entry name.
				Assert.Equal(new Dictionary<string, string> { { "a.txt", "alpha" }, { "sub/b.txt", "beta" }, { "extra.txt", "extra" } }, entries);
			}
		}
	}

	[Fact]
	public void AddingAMissingFileToAnArchiveThrowsNamingIt()
	{
		string missing = Path.Combine(Folder, "missing.txt");
		using (ZipArchive zip = ZipArchive.Create())
			Assert.Contains(missing, Assert.Throws<FileNotFoundException>(() => zip.AddEntry("missing.txt", missing)).Message);
	}

	[Fact]
	public void ChannelCallsTheSdkLoginAndLogsTheUserItIsSent()
	{
		Channel channel = Engine.Build<Channel>();

		// The login answer is split on "|", and only the part before it is logged.
		List<string> log = Logged(() => { channel.ToLogin(); channel.LoginSucceed("alice|secret"); });

		Assert.Equal(new[] { "Login Succed===>alice" }, log);
	}

	[Fact]
	public void ChannelIgnoresALoginAnswerWithoutTwoParts()
	{
		Channel channel = Engine.Build<Channel>();

		// Answers with one part or with three parts log nothing.
		List<string> log = Logged(() => { channel.LoginSucceed("alice"); channel.LoginSucceed("alice|secret|more"); });

		Assert.Empty(log);
	}
}
