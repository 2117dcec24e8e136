/*
 * Loads an item tree from one XML file in a data directory. CreateItems picks Content.xml or
 * Datatype.xml by the isContent flag, parses it, and passes the root's child elements to
 * Item.CreateItemCollection. That method recurses through nested elements and builds Items
 * carrying the name and id attributes. OpenData later searches this tree to turn id lists into
 * display names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Linq;

namespace Dorlania.CYTETEC.DataInformation
{
    #region Items class
    public class Items
    {
        #region C^[tF[X
        public ObservableCollection<Item> ItemCollection { get; private set; }
        public bool IsContent { get; set; }
        #endregion

        #region CreateItemsStrictly
        /// <summary>
        /// Returns null when the directory is blank or the chosen file does not exist. Otherwise it
        /// returns an Items whose collection is empty if the root has no child elements.
        /// </summary>
        public static Items CreateItems(
            string dataDirectory, 
            bool isContent)
        {
            if (string.IsNullOrWhiteSpace(dataDirectory))
                { return null; }

            // m^_
            Items items = null;

            // itemsϐ쐬鏈
            string filePath = null;
            if (isContent)
                filePath = Path.Combine(dataDirectory, ConstMembers.FileNameList.Content);
            else
                filePath = Path.Combine(dataDirectory, ConstMembers.FileNameList.DataType);

            if (File.Exists(filePath))
            {
                XDocument xml = XDocument.Load(filePath);
                if (xml != null && xml.Root != null)
                {
                    items = new Items();
                    // Each direct child element of the root becomes a top-level Item whatever its
                    // element name.
                    items.ItemCollection = Item.CreateItemCollection(xml.Root.Elements());
                    items.IsContent = isContent;
                }
            }
                    
            return items;
        }
        #endregion
    }
    #endregion Items class

    #region Item class
    public class Item
    {
        #region C^[tF[X
        public string Name { get; private set; }
        public string ID { get; private set; }
        public ObservableCollection<Item> Children { get; private set; }
        #endregion

        #region itemsǂݍ
        /// <summary>
        /// Builds one Item per element in document order and recurses into its child elements, so a
        /// leaf gets an empty Children collection rather than null. A missing attribute gives a
        /// null Name or ID through the string cast.
        /// </summary>
        public static ObservableCollection<Item> CreateItemCollection(IEnumerable<XElement> items)
        {
            ObservableCollection<Item> itemCollection = new ObservableCollection<Item>();
            if (items != null)
            {
                foreach (XElement item in items)
                {
                    var name = (string)item.Attribute(ConstMembers.DataXmlAttributeNameList.Name);
                    var ID = (string)item.Attribute(ConstMembers.DataXmlAttributeNameList.ID);
                    var children = CreateItemCollection(item.Elements());
                    itemCollection.Add(new Item(name, ID, children));
                }
            }
            return itemCollection;
        }
        #endregion

        #region RXgN^
        public Item(string name, string id, ObservableCollection<Item> children)
        {
            this.Name = name;
            this.ID = id;
            this.Children = children;
        }
        #endregion
    }
    #endregion Item class
}
