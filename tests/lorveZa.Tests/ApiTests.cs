/*
 * Tests for the API utilities: a depth-first search of repository items by id, and the parsing of
 * a token reply into a TokenContainer.
 */
using System;
using System.Collections.Generic;
using lorveZa.Api;
using lorveZa.Model.Repository;
using Xunit;

namespace lorveZa.Tests
{
    public class ApiTests
    {
        [Fact]
        public void FindsAnItemDepthFirstAndSkipsFoldersWithoutChildren()
        {
            var id = Guid.NewGuid();
            var nested = RepositoryFolderItem.Create("nested", null);
            nested.Id = id;
            var first = RepositoryFolderItem.Create("first", null);
            first.Children.Add(nested);
            var leaf = RepositoryFolderItem.Create("leaf", null);
            // Children is set to null here, so the search must skip this folder rather than fail
            // on it.
            leaf.Children = null;
            // The entry has the same id as nested but comes after first, so a depth-first search
            // returns nested before it ever reaches this entry.
            var second = new RepositoryEntryItem { Id = id };

            Assert.Same(nested, Utils.FindRepositoryItemInRootItems(id, new List<RepositoryBaseItem> { leaf, first, second }));
            // An id that is not in the tree gives null.
            Assert.Null(Utils.FindRepositoryItemInRootItems(Guid.NewGuid(), new List<RepositoryBaseItem> { leaf, first }));
        }

        [Fact]
        public void ReadsTokenAndExpiryFromTheReply()
        {
            var type = typeof(Utils).Assembly.GetType("lorveZa.Api.TokenContainer");
            // TokenContainer is found by name and built from the raw JSON reply. access_token
            // becomes Token, and the .expires text is kept as given.
            dynamic token = Activator.CreateInstance(type, "{\"access_token\":\"abc\",\".expires\":\"Mon, 14 Dec 2026 10:00:00 GMT\",\"token_type\":\"bearer\"}");

            Assert.Equal("abc", (string)type.GetProperty("Token").GetValue(token));
            Assert.Equal("Mon, 14 Dec 2026 10:00:00 GMT", (string)type.GetProperty("TokenExpireTime").GetValue(token));
        }
    }
}
