// Stand-in for PlayNANOO's Plugin (the game server): its state is the JSON file PlayNANOO.json under persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

namespace PlayNANOO
{
    /// <summary>
    /// Server file: {"storage": {key: text}, "postbox": [item], "coupons": {code: item},
    /// "forum": [{"title", "summary"}, newest first], "ranking": {uuid: {"nickname", "score"}}},
    /// where an item is {"uid", "item_code", "item_count", "expire_sec", "message"}. A missing file
    /// is an empty server. Every call answers on the next frame with "status" and "message", and
    /// "value" (JSON text) when it returns data.
    /// </summary>
    public class Plugin : MonoBehaviour
    {
        private EventHandler _handler;
        private string _uuid;
        private string _nickname;

        private void Awake()
        {
            _handler = GetComponent<EventHandler>();
        }

        public void SetInfo(string uuid, string nickname, int versionCode)
        {
            _uuid = uuid;
            _nickname = nickname;
        }

        public void StorageSave(string key, string value)
        {
            JsonObject server = Load();
            (server["storage"] ??= new JsonObject())[key] = value;
            Save(server);
            Answer(_handler.OnStorageDelegate, null, null);
        }

        public void StorageLoad(string key)
        {
            JsonNode value = Load()["storage"]?[key];
            Answer(_handler.OnStorageDelegate, value == null ? "no data" : null, value?.GetValue<string>());
        }

        public void PostboxItem()
        {
            Answer(_handler.OnPostboxDelegate, null, (Load()["postbox"] ?? new JsonArray()).ToJsonString());
        }

        /// <summary>
        /// Removes the item and answers it.
        /// </summary>
        public void PostboxItemUse(string uid)
        {
            JsonObject server = Load();
            JsonArray postbox = (server["postbox"] ??= new JsonArray()).AsArray();
            for (int i = 0; i < postbox.Count; i++)
            {
                if (postbox[i]["uid"].ToString() == uid)
                {
                    string item = postbox[i].ToJsonString();
                    postbox.RemoveAt(i);
                    Save(server);
                    Answer(_handler.OnPostboxDelegate, null, item);
                    return;
                }
            }
            Answer(_handler.OnPostboxDelegate, "no item", null);
        }

        /// <summary>
        /// A coupon is used once: its item moves into the postbox.
        /// </summary>
        public void Coupon(string code)
        {
            JsonObject server = Load();
            JsonNode item = server["coupons"]?[code];
            if (item == null)
            {
                Answer(_handler.OnPostboxDelegate, "invalid coupon", null);
                return;
            }
            server["coupons"].AsObject().Remove(code);
            item["uid"] = Guid.NewGuid().ToString("N");
            (server["postbox"] ??= new JsonArray()).AsArray().Add(item);
            Save(server);
            Answer(_handler.OnPostboxDelegate, null, null);
        }

        public void RankingRecord(int score)
        {
            JsonObject server = Load();
            (server["ranking"] ??= new JsonObject())[_uuid] = new JsonObject { ["nickname"] = _nickname, ["score"] = score };
            Save(server);
            Answer(_handler.OnRankingDelegate, null, null);
        }

        /// <summary>
        /// Every record, highest score first.
        /// </summary>
        public void Ranking()
        {
            List<JsonNode> list = new List<JsonNode>();
            foreach (KeyValuePair<string, JsonNode> record in (Load()["ranking"] ?? new JsonObject()).AsObject())
                list.Add(record.Value);
            list.Sort((a, b) => b["score"].GetValue<int>().CompareTo(a["score"].GetValue<int>()));
            Answer(_handler.OnRankingDelegate, null, "[" + string.Join(",", list.ConvertAll(n => n.ToJsonString())) + "]");
        }

        public void ForumThread()
        {
            Answer(_handler.OnForumDelegate, null, (Load()["forum"] ?? new JsonArray()).ToJsonString());
        }

        string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, "PlayNANOO.json");
        }

        JsonObject Load()
        {
            return File.Exists(FilePath()) ? JsonNode.Parse(File.ReadAllText(FilePath())).AsObject() : new JsonObject();
        }

        void Save(JsonObject server)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath(), server.ToJsonString());
        }

        /// <summary>
        /// error null is SUCCESS; otherwise ERROR with error as the message.
        /// </summary>
        void Answer(PlayNANOODelegate callback, string error, string value)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("status", error == null ? ResultType.SUCCESS : ResultType.ERROR);
            dic.Add("message", error ?? "OK");
            if (value != null)
                dic.Add("value", value);
            StartCoroutine(AnswerNextFrame(callback, dic));
        }

        IEnumerator AnswerNextFrame(PlayNANOODelegate callback, Dictionary<string, object> dic)
        {
            yield return null;
            callback(dic);
        }
    }
}
