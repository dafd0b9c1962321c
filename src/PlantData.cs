/*
 * Reads cluster entries, each holding a type, a display name and an icon sprite name, from a JSON
 * resource into one static list, and finds an entry by cluster type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

using MiniJSON;

using TPP.MB;

public class PlantData {
  [System.Serializable]
  public class Data {
    public ClusterCategory type_;
    public string name_;
    public string icon_name_;

    public Data(IDictionary dict) {
      // Type is stored as a numeric string, converted to int and then cast to the enum.
      this.type_ = (ClusterCategory)System.Convert.ToInt32((string)dict["Type"]);
      this.name_ = (string)dict["Name"];
      this.icon_name_ = (string)dict["Icon"];
    }
  }

  static List<Data> data_ = new List<Data>();

  public static void Load () {
    //既に読み込んでる場合は早期リターン
    if(0 != data_.Count)
      return;

    // An empty JSON array leaves the list empty, so the next Load reads the asset again.
    TextAsset asset = UnityEngine.Resources.Load<TextAsset>("MyBase/PlantData");
    IList l = Json.Deserialize(asset.text) as IList;
    foreach (IDictionary item in l) {
      data_.Add( new Data(item) );
    }
  }

  public static Data GetData( ClusterCategory type ) {
    // Returns the first entry with that type, or null when none matches, which includes any call
    // made before Load.
    return data_.Find( _s => _s.type_ == type );
  }
}
