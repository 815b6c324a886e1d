using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;
public class ZzDebug
{
	ITestOutputHelper o; public ZzDebug(ITestOutputHelper o){ this.o = o; }
	[Fact]
	public void Dbg()
	{
		TestSetup.Fresh();
		EngineHost.Boot( "MakerLogo" );
		for( int i = 0; i < 200; i++ ) { EngineHost.ClearInput(); if(i%4==0) EngineHost.SetButton("Submit", true); EngineHost.Frame(); }
		GameMain.m_StartPlayerNum = 1;
		GameMain.InitGame();
		GameMain.GetPlayerInfo( 0 ).m_ChrIndex = GameMain.ChrIndex.Clint;
		SceneManager.LoadScene( "Stage1_1" );
		for( int i = 0; i < 5; i++ ) { EngineHost.ClearInput(); EngineHost.Frame(); }
		GameMain.EnablePadActive( true );
		for( int i = 0; i < 5; i++ ) { EngineHost.ClearInput(); EngineHost.SetButton("Start", i==2); EngineHost.Frame();
			var p = UnityEngine.Object.FindObjectOfType<wgObjPause>();
			o.WriteLine(i+" pad="+GameMain.ChkPadActive()+" demo="+GameMain.isTitleDemo+" lev="+Common.LevStart+" pause="+(p!=null)+" en="+(p!=null&&p.enabled)+" menu="+SceneManager.GetSceneByName("MainMenu").isLoaded);
		}
		o.WriteLine(TestSetup.Log.ToString());
	}
}
