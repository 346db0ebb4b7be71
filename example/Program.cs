using System;
using System.Globalization;
using UnityEngine;

// Starts the game and reads commands from standard input, one a line:
//   wait S | send NAME [N] | click PATH | show
// Usage: dotnet run --project example -- [SAVEDIR] [--debug]
string sSaveDir = "save";
bool bDebug = false;
foreach(string sArg in args){
	if(sArg == "--debug") bDebug = true;
	else sSaveDir = sArg;
}

var host = new GameHost(sSaveDir, bDebug);
string sLine;
while((sLine = Console.ReadLine()) != null){
	// At most three words, the third holding the rest of the line; repeated spaces make no empty
	// words.
	string[] aWords = sLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
	if(aWords.Length == 0) continue;
	switch(aWords[0]){
		case "wait" when aWords.Length > 1:
			// Invariant culture, so a decimal point parses the same in every locale; text that is
			// not a number throws.
			host.Wait(float.Parse(aWords[1], CultureInfo.InvariantCulture));
			break;
		case "send" when aWords.Length > 1:
			host.Send(aWords[1], aWords.Length > 2 ? int.Parse(aWords[2]) : 0);
			break;
		case "click" when aWords.Length > 1:
			if(!host.Click(aWords[1])) Console.WriteLine("no button at " + aWords[1]);
			break;
		case "show":
			Console.Write(host.Show());
			break;
		default:
			Console.WriteLine("commands: wait S | send NAME [N] | click PATH | show");
			break;
	}
}
// At end of input: OnApplicationQuit handlers run, then PlayerPrefs are saved.
EngineHost.Quit();
