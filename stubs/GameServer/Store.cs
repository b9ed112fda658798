// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>An account on one server.</summary>
    public class Account
    {
        public UserObject User;
        public int ServerId;
    }

    /// <summary>A character with everything the server keeps for it. Route files add their own parts.</summary>
    public partial class CharState
    {
        public CharacterObject Character;
        public int ServerId;
        public int UserId;
        public List<CharacterItemEquipmentObject> Equipment = new List<CharacterItemEquipmentObject>();
        public List<CharacterItemCardObject> Cards = new List<CharacterItemCardObject>();
        public List<CharacterItemMaterialObject> Materials = new List<CharacterItemMaterialObject>();

        public int Id { get { return Character.Id; } }

        public void AddMaterial(ItemMaterialObject material, int quantity)
        {
            CharacterItemMaterialObject owned = Materials.Find(m => m.ItemMaterialObject.ItemObject.Id == material.ItemObject.Id);
            if (owned == null)
            {
                Materials.Add(new CharacterItemMaterialObject { ItemMaterialObject = material, Quantity = quantity });
            }
            else
            {
                owned.Quantity += quantity;
            }
        }

        /// <summary>Takes materials away; false, and nothing taken, when there are not enough.</summary>
        public bool TakeMaterial(int itemId, int quantity)
        {
            CharacterItemMaterialObject owned = Materials.Find(m => m.ItemMaterialObject.ItemObject.Id == itemId);
            if (quantity <= 0 || owned == null || owned.Quantity < quantity)
            {
                return false;
            }
            owned.Quantity -= quantity;
            if (owned.Quantity == 0)
            {
                Materials.Remove(owned);
            }
            return true;
        }

        /// <summary>Cards have no id of their own: one entry per card item, with a quantity.</summary>
        public void AddCard(ItemCardObject card, int quantity)
        {
            CharacterItemCardObject owned = Cards.Find(c => c.ItemCardObject.ItemObject.Id == card.ItemObject.Id);
            if (owned == null)
            {
                Cards.Add(new CharacterItemCardObject { ItemCardObject = card, Quantity = quantity });
            }
            else
            {
                owned.Quantity += quantity;
            }
        }

        public bool TakeCard(int itemId, int quantity)
        {
            CharacterItemCardObject owned = Cards.Find(c => c.ItemCardObject.ItemObject.Id == itemId);
            if (quantity <= 0 || owned == null || owned.Quantity < quantity || (owned.Equiped && owned.Quantity == quantity))
            {
                return false;
            }
            owned.Quantity -= quantity;
            if (owned.Quantity == 0)
            {
                Cards.Remove(owned);
            }
            return true;
        }
    }

    /// <summary>All the server's state, in memory. Every request runs under a lock on the store.</summary>
    public partial class Store
    {
        private int nextId = 1;

        public Store(Catalogue catalogue)
        {
            Catalogue = catalogue;
        }

        public Catalogue Catalogue { get; }
        public List<Account> Accounts = new List<Account>();
        public List<CharState> Characters = new List<CharState>();

        public int NewId()
        {
            return nextId++;
        }

        public Account FindAccount(int serverId, int userId)
        {
            return Accounts.Find(a => a.ServerId == serverId && a.User.Id == userId);
        }

        /// <summary>The account a character belongs to; crystals live there.</summary>
        public UserObject UserOf(CharState character)
        {
            return FindAccount(character.ServerId, character.UserId).User;
        }

        public CharState FindCharacter(int serverId, int userId, int characterId)
        {
            return Characters.Find(c => c.ServerId == serverId && c.UserId == userId && c.Id == characterId);
        }

        public CharState FindCharacterByName(int serverId, string name)
        {
            return Characters.Find(c => c.ServerId == serverId && string.Equals(c.Character.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static RESULTWebserviceObject Refuse(string message)
        {
            return new RESULTWebserviceObject { Error = true, Message = message };
        }

        /// <summary>A fresh copy of a catalogue object, so that what a character owns never shares the catalogue's instance.</summary>
        public static T Copy<T>(T value)
        {
            return Convert<T>(value);
        }

        /// <summary>Copies an object into another class with the same field names (equipment, merchant and auction items).</summary>
        public static T Convert<T>(object value)
        {
            return (T)JsonSerializer.Deserialize(typeof(T), JsonSerializer.Serialize(value.GetType(), value));
        }

        /// <summary>A new equipment item from the catalogue for a character, with its own id.</summary>
        public CharacterItemEquipmentObject NewEquipment(CharacterItemEquipmentObject template)
        {
            CharacterItemEquipmentObject item = Copy(template);
            item.Id = NewId();
            item.Equiped = false;
            return item;
        }
    }
}
