/*
 * Shows the briefing for one mission, picked by the inspector field curr_mission. The text is
 * Russian when the "lang" preference is "rus" and English otherwise, and the next left click loads
 * that mission's scene. Start picks the language and text once. Update waits for the click and
 * sets the loading flag. OnGUI draws either the text over a shadow copy or a full-screen loading
 * image. A curr_mission outside 1 to 5 leaves text unset and makes a click load no scene.
 */
using UnityEngine;

[System.Serializable]
public class mission_info_s:MonoBehaviour{
	/// <summary>
	/// Style of the upper text copy, drawn second and offset 2 pixels up and left from the font2
	/// copy.
	/// </summary>
	public GUIStyle font;
	/// <summary>
	/// Style of the lower copy, drawn first at the origin so it shows beneath the font copy as a
	/// shadow.
	/// </summary>
	public GUIStyle font2;
	
	/// <summary>
	/// Briefings for missions 1 to 5; Start fills all five in the chosen language, though only one
	/// is shown.
	/// </summary>
	private string text1;
	private string text2;
	private string text3;
	private string text4;
	private string text5;
	
	/// <summary>
	/// The briefing chosen by curr_mission in Start; OnGUI draws it.
	/// </summary>
	private string text;
	
	/// <summary>
	/// Set per scene in the inspector; 1 to 5 select both a briefing and a scene, e.g. 3 shows
	/// text3 and a click loads "scene3".
	/// </summary>
	public int curr_mission;
	
	public Texture2D loading_image;
	/// <summary>
	/// Becomes 1 on click, and from then on OnGUI draws loading_image instead of the briefing.
	/// </summary>
	private int loading;
	
	public virtual void Start(){
		// Any other value, including a missing key, gives English.
		if (PlayerPrefs.GetString("lang") == "rus"){
			text1 = "Миссия 1\n\n\n Приветствую вас, командир! Мы высадили вас на новой планете под названием Alpha 700.\nВражеские силы плотно оккупировали эту территорию. Стратегически важно будет отвоевать её у врага.\nНаши запасы истощены. Вашей первой миссией будет – наладить поставки урана на базу.\nВ вашей зоне нет вражеских сил, так что проблем возникнуть не должно!\nУдачи, командир!\n\nЗадачи:\n\nПостроить Гнездо(Nest) и Плавильню(Smeltery).\n\nНаладить добычу урана. \n\nСобрать 2000 единиц урана. \n\n\n\n\n press Mouse Button to continue";
			text2 = "Миссия 2\n\n\n Приветствую вас командир! Поздравляю с успешным выполнением первой миссии.\nМы получили от вас большую поставку урана, но, к сожалению этого не достаточно.\nВы должны продолжить добычу ресурса.\nНам поступило сообщение, что враг узнал о вашем местонахождение.\nТеперь возможны небольшие нападения на вас.\nОрганизуйте добычу урана, и установите оборону текущего лагеря! Желаю успехов!\n\nЗадачи:\n\nПостроить Гнездо(Nest) и Плавильню(Smeltery)\nПостроить Завод(Spider Plant)\nСобрать 3000 единиц урана.\nОборонять лагерь от вражеских захватчиков.\n\n\n\n\n press Mouse Button to continue";
			text3 = "Миссия 3\n\n\n Приветствую, командир! Мы получили большую поставку урана от вас.\nЭтого было достаточно, чтобы снабдить вас новыми технологиями.\nК сожалению, теперь вражеские силы полностью информированы о вашем местонахождение.\nНебольшой вражеские лагерь был установлен неподалёку от вас. Настала пара продемонстрировать им чья это земля!\nВашей миссий будет – полное уничтожение вражеского лагеря!\n\nЗадачи:\n\nНайти и уничтожить все вражеские здания.\n\n\n\n\n press Mouse Button to continue";
			text4 = "Миссия 4\n\n\n Вы всё ещё живы, командир! Ваша стратегия и опыт очень нас впечатляют!\nТекущие поставки урана помогли нам открыть новые технологии, которые вы сможете использовать!\nНа этот раз вашей миссией будет уничтожение двух крупных вражеских баз.\nТеперь детские игры оставлены позади. Соберите всё своё мужество в кулак и начинайте!\n\nЗадачи:\n\nНайти и уничтожить два вражеских лагеря.\n\n\n\n\n press Mouse Button to continue";
			text5 = "Миссия 5\n\n\n Поздравляю командир! Наша позиция на этой планете становится всё более прочной.\nВашей текущей миссией будет полное уничтожение вражеских сил.\nЭто самая крупная база врага на этой планете.\nВаша победа будет означать полное и окончательное сокрушение врага!\n Удачи, командир! Мы верим в вас!\n\nЗадачи:\n\nУничтожить все вражеские базы в округе.\n\n\n\n\n press Mouse Button to continue";
		} else {
			text1 = "Mission 1\n\n\n Hello, commander! We drop you off on a new planet called Alpha 700.\nenemy forces densely occupied this territory.\nStrategically, it will be important to win it from the enemy. Our reserves are depleted.\nYour first mission is - to establish a supply of uranium to the base.\nIn your area there are no enemy forces, so that a problem should arise!\nGood luck, Commander!\n\nObjectives:\n\nNest and build Smeltery.\n\nEstablish uranium mining.\n\nCollect 2000 units of uranium.\n\n\n\n\n press Mouse Button to continue";
			text2 = "Mission 2\n\n\n Hello, commander! Congratulations on the successful completion of the first mission.\nWe have received from you a large supply of uranium, but unfortunately this is not enough.\nYou have to continue mining the resource. We received a report that the enemy found out about your whereabouts.\nNow slight attack you. Organize uranium mining, and set the current defense of the camp!\nI wish you success!\n\nObjectives:\n\n Nest and build Smeltery\n\nBuild the Spider Plant\n\nCollect 3000 units of uranium.\nDefend the camp from the enemy invaders.\n\n\n\n\n press Mouse Button to continue";
			text3 = "Mission 3\n\n\n Hail, Commander! We got a large supply of uranium from you.\nThis was enough to provide you with new technologies.\nUnfortunately, now the enemy forces are fully informed of your whereabouts.\nSmall enemy camp was established near you. As the couple show them whose land it!\nYour mission is - the complete destruction of the enemy's camp!\n\nObjectives:\n\nFind and destroy all the enemy buildings.\n\n\n\n\n press Mouse Button to continue";
			text4 = "Mission 4\n\n\n You're still alive, Commander! Your strategy and experience we are very impressive!\nCurrent supply of uranium helped us discover new techniques that you can use!\nAt this time, your mission will be to the destruction of two large enemy bases.\nNow children's games are left behind. Collect all your courage in a fist and start!\n\nObjectives:\n\n Search and Destroy two enemy camps.\n\n\n\n\n press Mouse Button to continue";
			text5 = "Mission 5\n\n\n Congratulations commander! Our position on this planet is becoming stronger.\nYour current mission will be the complete destruction of enemy forces.\nIt is the largest base of the enemy on this planet. Your victory will mean the complete and final crush the enemy!\nGood luck, Commander! We believe in you!\n\nObjectives:\n\nDestroy the enemy.\n\n\n\n\n press Mouse Button to continue";
		}
		
		// Separate ifs; at most one matches because curr_mission holds a single value.
		if (curr_mission == 1) text = text1;
		if (curr_mission == 2) text = text2;
		if (curr_mission == 3) text = text3;
		if (curr_mission == 4) text = text4;
		if (curr_mission == 5) text = text5;
	}
	
	public virtual void Update(){
		// True only on the frame the button goes down, so one click requests one load.
		if (Input.GetMouseButtonDown(0)){
			// Set before the load call so OnGUI switches to loading_image instead of the briefing.
			loading = 1;
			// Scene names are "scene" followed by the mission number.
			if (curr_mission == 1) Application.LoadLevel("scene1");
			if (curr_mission == 2) Application.LoadLevel("scene2");
			if (curr_mission == 3) Application.LoadLevel("scene3");
			if (curr_mission == 4) Application.LoadLevel("scene4");
			if (curr_mission == 5) Application.LoadLevel("scene5");
		}
	}
	
	public virtual void OnGUI(){
		// The loading image is stretched to cover the whole screen and replaces the text.
		if (loading == 1)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loading_image);
		else{
			// font2 is drawn first so the font copy, shifted by (-2,-2), lands on top of it.
			GUI.Label(new Rect(0,0,Screen.width,Screen.height),text,font2);
			GUI.Label(new Rect(-2,-2,Screen.width,Screen.height),text,font);
		}
	}
}
