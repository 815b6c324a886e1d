/*
 * Builds the MainMenu scene in code: a root MainMenu script, one Canvas, and under it one object
 * per menu, each with its menu script, a title and a column of MenuPanelA rows. MenuObj and
 * MenuTitle add the localised title. MenuPanel makes one row and chooses its sub-objects by mode,
 * and ManualPages makes each language's page panels. At the end, the six menu scripts are gathered
 * into MainMenu.m_Menu in a fixed order.
 */
using UnityEngine;
using UnityEngine.UI;

// The additive MainMenu scene: the options over the title, the pause menu over a stage, and the
// menus the options open (display, pad and keyboard assignment, manual). Each menu's panels are
// its children in the order its PnlIdx names them; labels and captions are localisation keys.
public static partial class Scenes
{
	static partial void RegisterMenu()
	{
		EngineHost.RegisterScene( "MainMenu", BuildMainMenu );
	}

	static void BuildMainMenu()
	{
		GameObject root = Obj( "MainMenu" );
		MainMenu main = Add<MainMenu>( root );
		GameObject canvas = Obj( "Canvas", root );
		Add<Canvas>( canvas );

		GameObject pause = MenuObj( "PauseMenu", canvas, "MenuTitlePause" );
		PauseMenu pauseMenu = Add<PauseMenu>( pause );
		MenuPanel( pause, 0, "PauseReturn", "PauseCaptionReturn" );
		MenuPanel( pause, 1, "PauseOption", "PauseCaptionOption" );
		MenuPanel( pause, 2, "PauseGoTitle", "PauseCaptionGoTitle" );

		GameObject option = MenuObj( "OptionMenu", canvas, "MenuTitleOption" );
		OptionMenu optionMenu = Add<OptionMenu>( option );
		MenuPanel( option, 0, "OptionDisplay", "OptionCaptionDisplay" );
		MenuPanel( option, 1, "OptionInput", "OptionCaptionInput" );
		MenuPanel( option, 2, "OptionKeyboard", "OptionCaptionKeyboard" );
		// Volume rows carry their range: BGM and SE run 0..10, and the sound switch is OnOff over
		// 0..1.
		MenuPanel( option, 3, "OptionBGM", "OptionCaptionBGM", MenuPanelA.Mode.Volume, 0, 10 );
		MenuPanel( option, 4, "OptionSE", "OptionCaptionSE", MenuPanelA.Mode.Volume, 0, 10 );
		MenuPanel( option, 5, "OptionOldSound", "OptionCaptionOldSound", MenuPanelA.Mode.OnOff, 0, 1 );
		MenuPanel( option, 6, "OptionManual", "OptionCaptionManual" );
		// Value 0 is Japanese and 1 English, as LocalizeStrArray.AutoMode.
		MenuPanel( option, 7, "OptionLocalize", "OptionCaptionLocalize", MenuPanelA.Mode.VolumeKeyword, 0, 1 ).m_VolumeStr = new string[]{ "OptionLanguageJP", "OptionLanguageUS" };

		GameObject display = MenuObj( "DisplayMenu", canvas, "MenuTitleDisplay" );
		DisplayMenu displayMenu = Add<DisplayMenu>( display );
		MenuPanel( display, 0, "DisplayAspect", "DisplayCaptionAspect", MenuPanelA.Mode.Volume, 100, 112 );
		MenuPanel( display, 1, "DisplayScale", "DisplayCaptionScale", MenuPanelA.Mode.Volume, 80, 100 );
		MenuPanel( display, 2, "DisplayScanLine", "DisplayCaptionScanLine", MenuPanelA.Mode.Volume, 0, 10 );

		// Three pad panels a player, each group under its player's heading.
		GameObject input = MenuObj( "InputMenu", canvas, "MenuTitleInput" );
		InputMenu inputMenu = Add<InputMenu>( input );
		string[] keyNames = { "InputShot", "InputJump", "InputBomb" };
		for( int p = 0; p < 4; p++ ){
			GameObject group = Obj( "Player" + ( p + 1 ), input );
			// Groups are 160 apart, starting at -240: -240, -80, 80, 240.
			group.transform.localPosition = new Vector3( -240f + 160f * p, 0f, 0f );
			MenuTitle( group, "InputPlayer" + ( p + 1 ) );
			for( int k = 0; k < keyNames.Length; k++ ){
				// Every pad row shares one caption key and a value range of 0..7. m_Index carries
				// the player, counted 0..3.
				MenuPanel( group, k, keyNames[k], "InputCaptionPad", MenuPanelA.Mode.Pad, 0, 7 ).m_Index = p;
			}
		}

		GameObject keyboard = MenuObj( "KeyboardMenu", canvas, "MenuTitleKeyboard" );
		KeyboardMenu keyboardMenu = Add<KeyboardMenu>( keyboard );
		for( int k = 0; k < keyNames.Length; k++ ){
			// Keyboard rows have a range of 0..0 and no player index: one set serves the whole
			// keyboard.
			MenuPanel( keyboard, k, keyNames[k], "KeyboardCaption", MenuPanelA.Mode.Keyboard, 0, 0 );
		}

		GameObject manual = MenuObj( "ManualMenu", canvas, "MenuTitleManual" );
		ManualMenu manualMenu = Add<ManualMenu>( manual );
		// Each language gets three pages, named PageJp1..PageJp3 and PageEn1..PageEn3.
		manualMenu.m_ManualPanelJp = ManualPages( manual, "Jp", 3 );
		manualMenu.m_ManualPanelEn = ManualPages( manual, "En", 3 );
		manualMenu.m_CurL = Add<Image>( Obj( "CurL", manual ) );
		manualMenu.m_CurL.sprite = Spr();
		manualMenu.m_CurR = Add<Image>( Obj( "CurR", manual ) );
		manualMenu.m_CurR.sprite = Spr();

		// This order (pause, option, display, input, keyboard, manual) is the index order of
		// m_Menu.
		main.m_Menu = new MenuBase[]{ pauseMenu, optionMenu, displayMenu, inputMenu, keyboardMenu, manualMenu };
	}

	static GameObject MenuObj( string name, GameObject parent, string titleKeyword )
	{
		GameObject go = Obj( name, parent );
		MenuTitle( go, titleKeyword );
		return go;
	}

	static void MenuTitle( GameObject parent, string keyword )
	{
		GameObject go = Obj( "Title", parent );
		// Titles sit at y 200, above the first row at 120.
		go.transform.localPosition = new Vector3( 0f, 200f, 0f );
		Add<Text>( go );
		Add<MenuTitlePanel>( go ).m_Keyword = keyword;
	}

	/// <summary>
	/// A MenuPanelA: its own Image, the label Text, and unless Normal the "Sub" window (value Text,
	/// left and right arrows) or in Pad mode the "PadImage" button icon.
	/// </summary>
	static MenuPanelA MenuPanel( GameObject parent, int row, string keyword, string caption, MenuPanelA.Mode mode = MenuPanelA.Mode.Normal, int min = 0, int max = 0 )
	{
		GameObject go = Obj( keyword, parent );
		// Rows step down 40 from 120, so row 0 is at 120 and row 7 (language) is at 120 - 280 =
		// -160.
		go.transform.localPosition = new Vector3( 0f, 120f - 40f * row, 0f );
		Image img = Add<Image>( go );
		img.sprite = Spr();
		img.rectTransform.sizeDelta = new Vector2( 320f, 32f );
		Add<Text>( Obj( "Label", go ) );
		// Pad rows get only the icon image. Volume, OnOff, VolumeKeyword and Keyboard rows get the
		// Sub window, and Normal rows get neither.
		if( mode == MenuPanelA.Mode.Pad ){
			Add<Image>( Obj( "PadImage", go ) ).sprite = Spr();
		}else if( mode != MenuPanelA.Mode.Normal ){
			GameObject sub = Obj( "Sub", go );
			Add<Text>( Obj( "Value", sub ) );
			Add<Image>( Obj( "ArrowL", sub ) ).sprite = Spr();
			Add<Image>( Obj( "ArrowR", sub ) ).sprite = Spr();
		}
		MenuPanelA panel = Add<MenuPanelA>( go );
		panel.m_Mode = mode;
		panel.m_MinValue = min;
		panel.m_MaxValue = max;
		// The starting value is the minimum of the range.
		panel.m_Value = min;
		panel.m_Keyword = keyword;
		panel.m_CaptionKeyword = caption;
		panel.m_Material = Mat();
		return panel;
	}

	static ManualPanel[] ManualPages( GameObject parent, string lang, int count )
	{
		ManualPanel[] pages = new ManualPanel[count];
		for( int i = 0; i < count; i++ ){
			GameObject go = Obj( "Page" + lang + ( i + 1 ), parent );
			Image img = Add<Image>( Obj( "Image", go ) );
			img.sprite = Spr();
			// ManualPanel goes on the page object, while the placeholder sprite and material go on
			// the page's Image child.
			img.material = Mat();
			pages[i] = Add<ManualPanel>( go );
		}
		return pages;
	}
}
