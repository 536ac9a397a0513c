/*
 * Converts each Item to a bean through ItemBeanFactory.Create, keeping list order, and wraps the
 * beans in an ItemPod.
 */
using System.Linq;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

public static class ItemPodFactory {
	public static ItemPod Create(List<Item> itemList) {
		var itemBeanList = itemList.Select(ItemBeanFactory.Create).ToList();
		return new ItemPod(itemBeanList);
	}
}
