/*
 * Turns tab-separated tables into model lists. Rows loads a text asset and splits it into fields,
 * and each parser maps those fields by fixed position.
 */
using System.Collections.Generic;
using UnityEngine;

// Reads the data tables under Resources/Data: one row a line, its fields split by tabs.
public class ParserUtil {
	public List<RoleModel> parserRoles() {
		List<RoleModel> roles = new List<RoleModel>();
		foreach (string[] row in Rows("Data/roles")) {
			RoleModel model = new RoleModel();
			// A row needs at least nine fields and a numeric first field; otherwise indexing or
			// int.Parse throws.
			model.ID = int.Parse(row[0]);
			model.name = row[1];
			model.skill = row[2];
			model.description = row[3];
			model.attr1 = row[4];
			model.attr2 = row[5];
			model.attr3 = row[6];
			model.attr4 = row[7];
			model.attr5 = row[8];
			roles.Add(model);
		}
		return roles;
	}

	public List<StoreItemModel> parserStoreItems() {
		List<StoreItemModel> items = new List<StoreItemModel>();
		foreach (string[] row in Rows("Data/storeItems")) {
			StoreItemModel model = new StoreItemModel();
			// Store rows need seven fields; the price stays as the text written.
			model.ID = int.Parse(row[0]);
			model.bigIconName = row[1];
			model.title = row[2];
			model.description = row[3];
			model.price = row[4];
			model.smallIconName = row[5];
			model.buttonIconName = row[6];
			items.Add(model);
		}
		return items;
	}

	public static List<string[]> Rows(string path) {
		TextAsset data = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		List<string[]> rows = new List<string[]>();
		// Throws a NullReferenceException when no text asset exists at the path, since the load
		// then yields null.
		foreach (string line in data.text.Split('\n')) {
			// Blank and whitespace-only lines are skipped; the CR is trimmed so CRLF files split
			// the same way, for example "3<tab>A<CR>" gives "3" and "A".
			if (line.Trim().Length > 0) {
				rows.Add(line.TrimEnd('\r').Split('\t'));
			}
		}
		return rows;
	}
}
