// The engine's part: builds the one scene (level 0) as the editor lays it out, every script on its
// object with its public fields set. Objects that only need to exist are blank.
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Creates an object that joins the scene at once, as every GameObject built with a name does;
    /// an inactive parent keeps the child inactive in the hierarchy whatever its own flag.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    public static void Build(int level)
    {
        // One Save_score serves the player's Damage_indicator, the car spawner, the GUI, the shop,
        // the mission status, the missions and each checkpoint, so all of them see one Money,
        // Health and current_mission. It reads PlayerPrefs in Awake, on the first frame, not here.
        Save_score saves = Obj("Saves").AddComponent<Save_score>();

        GameObject police = Obj("Police");
        police.AddComponent<Collider>();
        // Given saves, Police's health and armor live in Save_score, and a fatal hit sets the
        // player_dead pref instead of hiding the object.
        police.AddComponent<Damage_indicator>().saves = saves;

        GameObject manager = Obj("Game_Manager");
        manager.AddComponent<Game_Manager>().Target_toshootAt = police.transform;
        Branding_Manager bm = manager.AddComponent<Branding_Manager>();
        bm.loading_s = Obj("Loading_small");
        bm.loading_b = Obj("Loading_big");
        bm.More_Games_Link = "https://example.com/more-games";
        bm.Rating_link = "https://example.com/rate";
        bm.facebookLink = "https://example.com/facebook";
        manager.AddComponent<VideoAdHandler>();

        GameObject criminal = Obj("Criminal");
        // Police stays at the origin, so the two start 50 units apart.
        criminal.transform.position = new Vector3(50, 0, 0);
        criminal.AddComponent<Collider>();
        AiCriminal ai = criminal.AddComponent<AiCriminal>();
        ai.detection_arrow = Obj("Detection_arrow", criminal);
        ai.detection_dist = 30;
        ai.shooting_dist = 10;
        ai.in_cover = true;
        ai.Ani_c = criminal.AddComponent<Animation_Control>();
        ai.Ani_c.anim = criminal.AddComponent<Animation>();
        ai.shoot_s = criminal.AddComponent<Shooting>();
        ai.shoot_s.muzzle = Obj("Muzzle", criminal, false);
        // With no saves, Criminal keeps its own health of 100: a hit of 60 takes the 50 armor and
        // 10 health, leaving 90, and health reaching 0 deactivates it.
        criminal.AddComponent<Damage_indicator>().Armor = 50;

        GameObject spawner = Obj("Player_Car_spawner");
        // Player_car_spawner.Start shows only cars[current_car - 1] and moves it here; current_car
        // defaults to 1, so a new game shows Car1 at (0, 0, 5).
        spawner.transform.position = new Vector3(0, 0, 5);
        Player_car_spawner cars = spawner.AddComponent<Player_car_spawner>();
        cars.saves = saves;
        // Five cars match car1..car5 in Save_score; current_car has to be 1 to 5 for the index to
        // hold.
        cars.cars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject car = cars.cars[i] = Obj("Car" + (i + 1), spawner);
            // This tag lets a car start a mission at a marker, as Police can by its name; the
            // Rigidbody is what the host's hit command pushes.
            car.tag = "Car Collider";
            car.AddComponent<Collider>();
            car.AddComponent<Rigidbody>();
        }

        GameObject gui = Obj("GUI");
        Main_structor_GUI main = gui.AddComponent<Main_structor_GUI>();
        main.saves = saves;
        main.money_label = Obj("Money_label", gui).AddComponent<UILabel>();
        gui.AddComponent<showControlTutorial>().tutorial = Obj("Control_tutorial", gui, false);
        Tutorial_script msg = gui.AddComponent<Tutorial_script>();
        msg.message_panel = Obj("Message_panel", gui, false);
        msg.message = msg.message_panel.AddComponent<UILabel>();
        GUI_Controls controls = gui.AddComponent<GUI_Controls>();
        controls.health_bar = Obj("Health_bar", gui).AddComponent<UIProgressBar>();
        controls.armor_bar = Obj("Armor_bar", gui).AddComponent<UIProgressBar>();
        controls.saves = saves;
        GameObject windows = Obj("Windows", gui);
        controls.window_animation = windows.AddComponent<TweenScale>();
        controls.pause_window = Obj("Pause_window", windows, false);
        controls.powerups_window = Obj("Powerups_window", windows, false);
        controls.cars_window = Obj("Cars_window", windows, false);
        controls.shop_window = Obj("Shop_window", windows, false);
        controls.Health_btn = Obj("Health_btn", gui, false);
        controls.rewardVidCoinBtn = Obj("RewardVidCoinBtn", gui);
        controls.rewardVidInvincBtn = Obj("RewardVidInvincBtn", gui);
        controls.missionList = Obj("Mission_list", gui);
        controls.missions = Obj("Missions_btn", gui);
        controls.minimap = Obj("Minimap", gui);
        controls.Main = main;
        controls.BM = bm;
        controls.controls_window = Obj("Controls", gui);
        shop_menu shop = Obj("Shop", gui).AddComponent<shop_menu>();
        shop.saves = saves;
        shop.MainGUI = main;

        GameObject result = Obj("Mission_status");
        Mission_status status = result.AddComponent<Mission_status>();
        status.Main_GUI = gui;
        status.saves = saves;
        status.money = Obj("Money_earned", result).AddComponent<UILabel>();
        status.comp_s = Obj("Completed", result, false);
        status.failed_s = Obj("Failed", result, false);
        status.rating = Obj("Rating", result, false);
        status.videoAdButton = Obj("Video_btn", result, false);
        status.but = Obj("Continue_btn", result).AddComponent<TweenScale>();
        status.controls = controls.controls_window;

        GameObject missions = Obj("Missions");
        mission_control mc = missions.AddComponent<mission_control>();
        mc.mission_sta = result;
        mc.saves = saves;
        mc.missions_list = controls.missionList;
        mc.missions_markers = Obj("Mission_markers");
        mc.prop_markers = Obj("Props");
        mc.abort_btn = Obj("Abort_btn", gui, false);
        mc.BM = bm;
        mc.tutorial_mission = Obj("Tutorial_mission", missions, false);
        // Gives each numbered mission field, such as mission1_1 with its digit at index 7, an
        // inactive child of Missions named after the field; missions_list and mission_sta have 's'
        // and '_' there and are skipped. This has to run before mission1_1 and mission1_2 are read
        // below.
        foreach (FieldInfo f in typeof(mission_control).GetFields())
            if (f.Name.StartsWith("mission") && char.IsDigit(f.Name[7]))
                f.SetValue(mc, Obj(f.Name, missions, false));
        // mission_number follows array order: the tutorial marker gets 1, Marker_1_1 gets 2,
        // Marker_1_2 gets 3.
        string[] markers = { "Marker_tutorial", "Marker_1_1", "Marker_1_2" };
        for (int i = 0; i < markers.Length; i++)
            Obj(markers[i], mc.missions_markers).AddComponent<Mission_Trigger>().mission_number = i + 1;

        // Wires every checkpoint to the same message GUI, mission status, saves and
        // Branding_Manager.
        System.Func<string, GameObject, string, info_trigger> checkpoint = (name, parent, description) =>
        {
            info_trigger t = Obj(name, parent).AddComponent<info_trigger>();
            t.mission_description = description;
            t.msg_GUI = msg;
            t.mission_sta = result;
            t.saves = saves;
            t.BM = bm;
            return t;
        };
        // Inside the inactive tutorial mission, this checkpoint stays inactive until that object
        // is activated.
        info_trigger tutorial_end = checkpoint("Checkpoint_tutorial", mc.tutorial_mission, "Drive to the station");
        tutorial_end.last_checkpoint = true;
        tutorial_end.money_to_earn = 100;
        info_trigger first = checkpoint("Checkpoint_1_1", mc.mission1_1, "Chase the robbers to the docks");
        first.mission_setup = Obj("Setup_1_1", mc.mission1_1, false);
        // Nested under the inactive setup, the last checkpoint stays inactive even once mission1_1
        // is activated, until Setup_1_1 is activated too.
        info_trigger last = checkpoint("Checkpoint_1_1_last", first.mission_setup, "");
        last.last_checkpoint = true;
        last.money_to_earn = 150;

        // Special_cam and Explosion start as inactive roots; the bomb checkpoint holds Special_cam
        // both as the object and as its special_event_cam component.
        GameObject special_object = Obj("Special_cam", null, false);
        special_event_cam cam = special_object.AddComponent<special_event_cam>();
        cam.main_cam = Obj("Main_Camera");
        cam.explosion = Obj("Explosion", null, false);
        cam.timer_to_go = 2;
        cam.BM = bm;
        info_trigger bomb = checkpoint("Checkpoint_1_2", mc.mission1_2, "Stop the bomber");
        bomb.last_checkpoint = true;
        bomb.money_to_earn = 200;
        bomb.special_ending = true;
        bomb.special_ending_movie = cam;
        bomb.special_event_object = special_object;
    }
}
