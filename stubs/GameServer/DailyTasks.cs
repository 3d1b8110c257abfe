// Game server stand-in: the daily tasks of HRLogicDailyTasks. Data/DailyTasks.json: the 12 task kinds (title, points,
// target text, count, icon) and the progress a role starts the day with. The points are those of the finished tasks, at most MaxPoints.
// The points boxes (Boxes: points, goods "id-num_id-num"): each received once, when the points reach the box's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Role
	{
		public Dictionary<int, int> DailyTaskProgress;
		public readonly HashSet<int> DailyBoxes = new HashSet<int>();
	}

	public partial class Server
	{
		private int DailyPoints(Role role)
		{
			JsonNode data = Data("DailyTasks");
			JsonArray tasks = data["Tasks"].AsArray();
			if (role.DailyTaskProgress == null) role.DailyTaskProgress = tasks.ToDictionary(t => (int)t["Id"], t => (int)t["Progress"]);
			return Math.Min(tasks.Where(t => role.DailyTaskProgress[(int)t["Id"]] >= (int)t["Count"]).Sum(t => (int)t["Points"]), (int)data["MaxPoints"]);
		}

		// da: a = points, b = rows (a id, b title, c points, d target, e progress, f count, g icon),
		// c = boxes (a points, b goods, c state: 1 received, 2 receivable, 3 points not reached)
		private string G_DAILYTASKS_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			JsonNode data = Data("DailyTasks");
			int points = DailyPoints(role);
			JsonArray rows = new JsonArray();
			foreach (JsonNode task in data["Tasks"].AsArray())
			{
				int id = (int)task["Id"], count = (int)task["Count"], progress = Math.Min(role.DailyTaskProgress[id], count);
				rows.Add(new JsonObject
				{
					["a"] = id.ToString(), ["b"] = (string)task["Title"], ["c"] = task["Points"].ToString(), ["d"] = (string)task["Target"],
					["e"] = progress.ToString(), ["f"] = count.ToString(), ["g"] = task["Icon"].ToString(),
				});
			}
			JsonArray boxes = new JsonArray(data["Boxes"].AsArray().Select(b => (JsonNode)new JsonObject
			{
				["a"] = b["Points"].ToString(), ["b"] = (string)b["Goods"], ["c"] = (role.DailyBoxes.Contains((int)b["Points"]) ? 1 : points >= (int)b["Points"] ? 2 : 3).ToString(),
			}).ToArray());
			return Reply(new JsonObject { ["a"] = points.ToString(), ["b"] = rows, ["c"] = boxes });
		}

		// b = the box's points
		private string G_DAILYTASKS_RECEIVE(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			JsonNode box = Data("DailyTasks")["Boxes"].AsArray().FirstOrDefault(b => b["Points"].ToString() == d["b"]);
			if (box == null || DailyPoints(role) < (int)box["Points"]) return Reply(null, -1, "Not enough points for this box");
			if (!role.DailyBoxes.Add((int)box["Points"])) return Reply(null, -1, "This box has already been received");
			return Reply(new JsonObject { ["a"] = box["Points"].ToString() });
		}
	}
}
