/*
 * Builds a paged briefing from a text resource under Story/ named after the loaded scene. Start
 * parses the file line by line into parallel text, name and sprite lists, then instantiates one
 * page prefab per entry under the container, leaving only the first active. Next hides the current
 * page and shows the following one; after the last page it loads the scene whose name precedes
 * "_briefing" in the current one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO; //stream

public class Briefing : MonoBehaviour
{
	public List<string>		briefingList		= new List<string>();
	public List<string>		spriteList			= new List<string>();
	public List<string>		nameList			= new List<string>();
	public GameObject		container			= null;
	public GameObject		pagePrefab			= null;
	private List<GameObject> pageList 			= new List<GameObject>();
	public string			defaultSpriteName	= string.Empty;
	public string			defaultName			= string.Empty;

	private int currentPage;

	void Start () {
		//read text
		TextAsset file	= Resources.Load("Story/" + Application.loadedLevelName) as TextAsset;
		string text 	= file.text;
		
		StringReader sr = new StringReader(text); 
		
		briefingList	= new List<string>();
		spriteList		= new List<string>();
		nameList		= new List<string>();

		// Slot 0 exists up front, so a file with no '-' line still yields one page using the
		// defaults.
		briefingList.Add(string.Empty);
		spriteList.Add(string.Empty);
		nameList.Add(string.Empty);
	
		
		int i				= 0;
		bool skipedLine		= false;
		string tempName		= string.Empty;
		string tempSprite	= string.Empty;
		while (true) {

			string line = sr.ReadLine(); 
			if (line != null) {
				if (line.Length > 0) {
					char symbol = line[0];
					
					if (!symbol.Equals('/')) { //not comment
						
						
						// A passage ended before, so a new '-' line opens the next page's slot.
						if (skipedLine && symbol.Equals('-')) {
							briefingList.Add(string.Empty);
							spriteList.Add(string.Empty);
							nameList.Add(string.Empty);
							skipedLine = false;
						}
						
						// A page takes the last '=' name and '%' sprite read before its '-' line; no
						// slot is open from a passage's end to the next '-' line.
						if (!skipedLine) {
							nameList[i]		= tempName;
							spriteList[i]	= tempSprite;
						}
						
						
						// Line prefixes: '#' and '@' set defaults, '=' and '%' set the pending
						// name and sprite, '-' starts a passage, '>' adds a newline to the last
						// passage, and any other line continues it.
						switch (symbol) {
						case '#':
							defaultName = line.Substring(1);
							break;
						case '@':
							defaultSpriteName = line.Substring(1);
							break;
						case '=':
							// The pending name stays until another '=' line, so later pages
							// inherit it rather than the default.
							tempName		= line.Substring(1);
							break;
						case '%':
							tempSprite		= line.Substring(1);
							break;
						case '-':
							briefingList[i] = line.Substring(1);
							skipedLine		= true;
							// i runs one past the last slot; the next '-' line adds that slot
							// first, so two '-' lines give two pages.
							i++;
							break;
						case '>':
							if (i > 0) {
								briefingList[i-1] += "\n";
							}
							break;
						case '/':
							break;
						default:
							if (i > 0) {
								briefingList[i-1] += "\n" + line;
							}
							break;
						
						}
					}
				}
			}else {
				break;
			}
			
		}
		bool isFirst = true;
		for (int j = 0; j < briefingList.Count; j++) {
			string briefing 	= briefingList[j];
			// Defaults are applied after parsing, so '#' and '@' lines take effect wherever they
			// appear in the file.
			string sprite 		= (spriteList[j]==string.Empty)?(defaultSpriteName):(spriteList[j]);
			string itemName 		= (nameList[j]==string.Empty)?(defaultName):(nameList[j]);
			
			//instantiate page
			GameObject page			= GameObject.Instantiate(pagePrefab) as GameObject;
			UILabel nameLabel		= page.transform.FindChild("Title").GetComponent<UILabel>();
			UISprite faceSprite		= page.transform.FindChild("FaceSprite").GetComponent<UISprite>();
			UILabel textLabel		= page.transform.FindChild("Text").GetComponent<UILabel>();
			
			nameLabel.text			= itemName;
			faceSprite.spriteName	= sprite;
			textLabel.text			= briefing;
			
			page.transform.parent	= container.transform;
			page.transform.localScale	= new Vector3(1f, 1f, 1f);
			
			pageList.Add(page);
			
			if (!isFirst) {
				page.SetActive(false);
			}
			
			isFirst = false;
		}
	}

	void Update () {
	
	}
	
	public void Next() {
		pageList[currentPage].SetActive(false);
		currentPage++;
		
		
		
		if (currentPage < pageList.Count) {
			pageList[currentPage].SetActive(true);
		}
		else {
			string levelName = Application.loadedLevelName;
			// E.g. "Stage1_briefing" gives "Stage1".
			string mainScene = levelName.Substring(0, levelName.IndexOf("_briefing"));
			Application.LoadLevel(mainScene);
		}
	}
}
