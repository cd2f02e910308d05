// The first scene, as Unity would load it: the object `God` (GodBLL, TimeData_Low_CS and the pool "God"), its UI
// layers and resource holder, the PoolManager pools the code spawns from, and the logo. Tests build the same scene
// through Scene.Build(). BuildEditor() builds the map editor's scene instead.
using PathologicalGames;
using UnityEngine;

namespace Example
{
    public static class Scene
    {
        // pools that stand in the scene; the others (Game, Road, Item, Effect, CameraPath, Sound) come with prefabs
        static readonly string[] scenePools = { "SelectStage", "SelectHero", "Achieve", "Event", "Teach", "SoundRoleTalk" };

        public static GodBLL Build()
        {
            EngineHost.Reset();
            Prefabs.Register();
            GameObject god = new GameObject("God");
            god.SetActive(false);
            GodBLL bll = god.AddComponent<GodBLL>();
            god.AddComponent<TimeData_Low_CS>();
            god.AddComponent<SpawnPool>().poolName = "God";
            bll.objUi = Child(god, "UI", true);
            bll.obiUI_2 = Child(god, "UI_2", true);
            bll.obiUI_3 = Child(god, "UI_3", true);
            bll.objRes = Child(god, "Res", false);
            foreach (string pool in scenePools) Child(god, pool, true);
            new GameObject("Logo").AddComponent<LogoBLL>();
            god.SetActive(true);
            return bll;
        }

        /// The map editor's scene (NSNS_MapEditor, its own scene in Unity): the item list with its four lists, their four tabs
        /// (toggles of one group, each calling its OnShow… with itself) and the item template, and the map the pressed items
        /// go onto (MapEditorManager).
        public static ME_ItemListManager BuildEditor()
        {
            EngineHost.Reset();
            Prefabs.Register();
            GameObject editor = Prefabs.Make(Prefabs.C("MapEditor", "ME_ItemListManager", "mapEditor=/Map", Prefabs.C("Map", "MapEditorManager"),
                Prefabs.C("objListDiWu", "UIGrid"), Prefabs.C("objListDaoJu", "UIGrid"), Prefabs.C("objListEnemy", "UIGrid"), Prefabs.C("objListCollider", "UIGrid"),
                Prefabs.C("tabDiWu", "UIToggle", "group=1"), Prefabs.C("tabDaoJu", "UIToggle", "group=1"), Prefabs.C("tabEnemy", "UIToggle", "group=1"), Prefabs.C("tabCollider", "UIToggle", "group=1"),
                Prefabs.C("!objItem", "ME_ItemNode", Prefabs.C("labelName", "UILabel"))));
            ME_ItemListManager list = editor.GetComponent<ME_ItemListManager>();
            Tab(editor, "tabDiWu", list.OnShowDiWu);
            Tab(editor, "tabDaoJu", list.OnShowDaoJu);
            Tab(editor, "tabEnemy", list.OnShowEnemy);
            Tab(editor, "tabCollider", list.OnShowCollider);
            return list;
        }

        // a tab's onChange, as the scene sets it: the list manager's method, given the tab
        static void Tab(GameObject editor, string name, System.Action<GameObject> show)
        {
            GameObject tab = editor.transform.Find(name).gameObject;
            EventDelegate.Add(tab.GetComponent<UIToggle>().onChange, () => show(tab));
        }

        static GameObject Child(GameObject parent, string name, bool pool)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            if (pool) go.AddComponent<SpawnPool>().poolName = name;
            return go;
        }
    }
}
