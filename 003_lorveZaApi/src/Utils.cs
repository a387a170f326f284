/*
 * Searches a tree of repository items depth-first for the item with a given Id, returning the
 * first match or null.
 */
using lorveZa.Model.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lorveZa.Api
{
    public class Utils
    {
        public static RepositoryBaseItem FindRepositoryItemInRootItems(Guid id, List<RepositoryBaseItem> items)
        {
            // Each item is checked before its children, so with roots A and C where A's child B
            // matches, B is returned before C is looked at.
            foreach (var item in items)
            {
                if (item.Id == id)
                {
                    return item;
                }

                var folderItem = item as RepositoryFolderItem;
                if (folderItem != null && folderItem.Children != null)
                {
                    // Children is copied to a list for the recursive call, and null from it means
                    // keep searching later siblings.
                    var foundItem = FindRepositoryItemInRootItems(id, folderItem.Children.ToList());
                    if (foundItem != null)
                    {
                        return foundItem;
                    }
                }
            }

            return null;
        }
    }
}
