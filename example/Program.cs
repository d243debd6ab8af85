// Does the engines' part: builds the scenes' objects, plays a scenario file, saves and loads, shows the credits.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Utage;

// The canvas gets a RectTransform sized 1280 by 720 before GirlFade is added. The girl is a child
// object whose Image and RectTransform go to GirlFade. In the tests, each shown sprite's size ends
// up as the girl's sizeDelta.
GameObject canvas = new GameObject();
canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
GirlFade girlFade = canvas.AddComponent<GirlFade>();
GameObject girl = new GameObject(canvas);
RectTransform girlRect = girl.AddComponent<RectTransform>();
girlFade.GirlImage = girl.AddComponent<Image>();
girlFade.GirlSprite = new[] { new Sprite { size = new Vector2(400, 600) }, new Sprite { size = new Vector2(500, 700) }, new Sprite { size = new Vector2(600, 800) } };
SpriteRenderer back = new GameObject().AddComponent<SpriteRenderer>();
back.gameObject.AddComponent<PinkBack>();
GameObject pinkObject = new GameObject();
ParticleSystem particles = pinkObject.AddComponent<ParticleSystem>();
ParticleSystemRenderer tint = pinkObject.AddComponent<ParticleSystemRenderer>();
// PinkParticleManager is reached here only through IAdvCustomSaveDataIO. Play and Stop on its
// ParticleSystem also reach the child's ParticleSystem, because the stub walks the object tree.
IAdvCustomSaveDataIO pink = pinkObject.AddComponent<PinkParticleManager>();
GameObject child = new GameObject(pinkObject);
child.AddComponent<ParticleSystem>();
child.AddComponent<ParticleSystemRenderer>();
UtageUguiCredit credit = new GameObject().AddComponent<UtageUguiCredit>();

// args[0] is a tab-separated scenario file whose first line names the columns. Cells are looked up
// by AdvColumnName names, so the header needs "Command", and "Arg6" for a fade time.
string[] lines = File.ReadAllLines(args[0]);
string[] header = lines[0].Split('\t');
AdvSettingDataManager settings = new AdvSettingDataManager();
AdvEngine engine = new AdvEngine();
for (int i = 1; i < lines.Length; i++)
{
	StringGridRow row = new StringGridRow(header, lines[i].Split('\t'));
	AdvCommand command = AdvCustomCommandCreator.Create(row, settings);
	// Create returns null for any ID other than Pink, StopPink and EndPage. Such rows are reported
	// on standard error and skipped.
	if (command == null)
	{
		Console.Error.WriteLine("unknown command: " + row[AdvColumnName.Command]);
		continue;
	}
	command.DoCommand(engine);
	if (command.IsTypePageEnd())
	{
		// Eight steps of 0.125 s advance one second. As in the tests, a one-second fade has ended
		// before the state is printed.
		for (int frame = 0; frame < 8; frame++)
		{
			Frame.Step(0.125f);
		}
		// Array.IndexOf gives -1 while the Image shows no sprite from GirlSprite.
		Console.WriteLine("page: back {0:0.00}, tint {1:0.00}, particles {2}, girl {3} at ({4:0}, {5:0}) alpha {6:0.00}", back.color.a, tint.material.GetColor("_TintColor").a, particles.isPlaying,
			Array.IndexOf(girlFade.GirlSprite, girlFade.GirlImage.sprite), girlRect.anchoredPosition.x, girlRect.anchoredPosition.y, girlFade.GirlImage.color.a);
	}
}

// Save round trip. The bytes are kept under SaveKey as a save slot would keep them. OnClear then
// resets as for a new game, and OnRead restores the saved state.
MemoryStream buffer = new MemoryStream();
pink.OnWrite(new BinaryWriter(buffer));
Dictionary<string, byte[]> saves = new Dictionary<string, byte[]> { { pink.SaveKey, buffer.ToArray() } };
Console.WriteLine("saved: particles " + particles.isPlaying);
pink.OnClear();
Console.WriteLine("new game: particles " + particles.isPlaying);
pink.OnRead(new BinaryReader(new MemoryStream(saves[pink.SaveKey])));
Console.WriteLine("loaded: particles " + particles.isPlaying);

// WakeUp shows the credits and Sleep hides them again. In the test, a button push prints its
// address through the stub's OpenURL.
credit.WakeUp();
Console.WriteLine("credits shown: " + credit.gameObject.activeSelf);
credit.OnPushSoltaRixButton();
credit.OnPushCalterixButton();
credit.OnPushMaterial1Button();
credit.OnPushMaterial2Button();
credit.OnPushMaterial3Button();
credit.Sleep();
Console.WriteLine("credits shown: " + credit.gameObject.activeSelf);
