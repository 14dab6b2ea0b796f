using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes game data. A stage is the JSON JsonFx writes for Stage, kept in
/// Resources/Stage/Stage_N.txt (or Stage/KEY.txt for a stage played by key); fields a file leaves
/// out keep the values of a new Stage, and a null cell in panels or DropDirs is a plain floor
/// cell. Stages the editor saves go to Application.dataPath/Stage and are read first. A stage
/// with no data loads as null.
/// </summary>
public static class DataManager
{
    public static Stage LoadStage(int stageIndex, int mode)
    {
        return LoadStage("Stage_" + stageIndex);
    }

    public static Stage LoadStage(string stageKey)
    {
        int stageIndex;
        if (int.TryParse(stageKey, out stageIndex))
            stageKey = "Stage_" + stageIndex;
        string file = Path.Combine(Application.dataPath, "Stage", stageKey + ".txt");
        if (File.Exists(file))
            return UnContractionStage(File.ReadAllText(file));
        TextAsset text = Resources.Load("Stage/" + stageKey, typeof(TextAsset)) as TextAsset;
        if (text == null)
            return null;
        return UnContractionStage(text.text);
    }

    public static void SaveStage(int stageIndex, Stage stage)
    {
        string folder = Path.Combine(Application.dataPath, "Stage");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "Stage_" + stageIndex + ".txt"), Serialize(stage));
    }

    public static Stage UnContractionStage(string data)
    {
        if (string.IsNullOrEmpty(data))
            return null;
        Stage stage = JsonFx.Json.JsonReader.Deserialize<Stage>(data);
        Stage blank = new Stage();
        for (int i = 0; i < Stage.CellCount; i++)
        {
            if (stage.panels[i] == null)
                stage.panels[i] = blank.panels[i];
            if (stage.DropDirs[i] == null)
                stage.DropDirs[i] = blank.DropDirs[i];
        }
        return stage;
    }

    public static string Serialize(object obj)
    {
        return JsonFx.Json.JsonWriter.Serialize(obj);
    }

    public static MysteryData LoadMysteryData(int index)
    {
        TextAsset text = Resources.Load("Stage/Mystery_" + index, typeof(TextAsset)) as TextAsset;
        return text == null ? new MysteryData() : JsonFx.Json.JsonReader.Deserialize<MysteryData>(text.text);
    }

    public static S_TreeData LoadSTreeData(int index)
    {
        TextAsset text = Resources.Load("Stage/STree_" + index, typeof(TextAsset)) as TextAsset;
        return text == null ? new S_TreeData() : JsonFx.Json.JsonReader.Deserialize<S_TreeData>(text.text);
    }
}
