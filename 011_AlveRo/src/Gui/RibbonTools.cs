/*
 * Merges a secondary ribbon into a main WPF ribbon and then tidies the result using instructions
 * carried in string Tags. MergeRibbons filters the main ribbon by the secondary ribbon's Tag, read
 * as an app name. It then moves tabs, groups, quick access toolbar items and application menu
 * items across, merging tabs and groups whose header text matches. Next it sorts tabs, groups and
 * group items by their Index value, and finally adds size definitions to single-item groups. Tags
 * are dash-separated segments such as Index:2-App:Main,Tools. Every move removes the item from its
 * source before adding it, so the secondary ribbon ends up drained.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace AlveRo.Gui
{
    public class RibbonTools
    {
        /// <summary>
        /// Returns false only when either ribbon is null. Otherwise it returns true, whatever the
        /// individual adds report.
        /// </summary>
        public static bool MergeRibbons(Ribbon mainRibbon, Ribbon auxRibbon)
        {
            if(mainRibbon == null || auxRibbon == null) return false;

            // Only the main ribbon's existing content is filtered. Items moved in from auxRibbon
            // are added without filtering.
            FilterRibbon(mainRibbon, auxRibbon.Tag);

            // Each pass removes slot i and steps back, so the loop drains auxRibbon front to back.
            // An element must leave its old collection before being added elsewhere, because a WPF
            // element can have only one logical parent.
            for(int i = 0; i < auxRibbon.Items.Count; i++)
            {
                var item = auxRibbon.Items[i];
                auxRibbon.Items.RemoveAt(i); i--;

                AddItemInRibbon(mainRibbon, item);
            }

            // The toolbar and menu are read into locals and assigned back because the merge
            // helpers may create a new one when the main ribbon has none.
            var mainToolbar = mainRibbon.QuickAccessToolBar;
            MergeRibbonQuickAccessToolbars(ref mainToolbar, auxRibbon.QuickAccessToolBar);
            mainRibbon.QuickAccessToolBar = mainToolbar;

            var mainApplicationMenu = mainRibbon.ApplicationMenu;
            MergeRibbonApplicationMenu(ref mainApplicationMenu, auxRibbon.ApplicationMenu);
            mainRibbon.ApplicationMenu = mainApplicationMenu;


            // Sorting runs after all merging, so items from both ribbons are ordered together.
            OrderRibbon(mainRibbon);

            RibbonGroupCollapseVerification(mainRibbon);
            return true;
        }

        /// <summary>
        /// Items go through AddItemInRibbonTab, so a group whose name matches one already in
        /// mainTab is merged into it rather than duplicated.
        /// </summary>
        public static bool MergeRibbonTabs(RibbonTab mainTab, RibbonTab auxTab)
        {
            if(mainTab == null || auxTab == null) return false;

            for(int jj = 0; jj < auxTab.Items.Count; jj++)
            {
                var item = auxTab.Items[jj];
                auxTab.Items.RemoveAt(jj); jj--;
                AddItemInRibbonTab(mainTab, item);
            }

            return true;
        }

        /// <summary>
        /// Plain append with no name matching, so all controls from both groups stay.
        /// </summary>
        public static bool MergeRibbonGroups(RibbonGroup mainGroup, RibbonGroup auxGroup)
        {
            if(mainGroup == null || auxGroup == null) return false;

            for(int k = 0; k < auxGroup.Items.Count; k++)
            {
                var item = auxGroup.Items[k];
                auxGroup.Items.RemoveAt(k); k--;

                mainGroup.Items.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Returns true in every case. An absent or empty source leaves mainToolbar untouched, even
        /// when it is null.
        /// </summary>
        public static bool MergeRibbonQuickAccessToolbars(ref RibbonQuickAccessToolBar mainToolbar, RibbonQuickAccessToolBar auxToolbar)
        {
            if(auxToolbar == null || auxToolbar.Items.Count == 0) return true;

            if(mainToolbar == null)
                mainToolbar = new RibbonQuickAccessToolBar();

            for(int j = 0; j < auxToolbar.Items.Count; j++)
            {
                var item = auxToolbar.Items[j];
                auxToolbar.Items.RemoveAt(j); j--;

                mainToolbar.Items.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Same pattern as the toolbar merge: a new menu is created only when there are items to
        /// move into it.
        /// </summary>
        public static bool MergeRibbonApplicationMenu(ref RibbonApplicationMenu mainApplicationMenu, RibbonApplicationMenu auxApplicationMenu)
        {
            if(auxApplicationMenu == null || auxApplicationMenu.Items.Count == 0) return true;

            if(mainApplicationMenu == null)
                mainApplicationMenu = new RibbonApplicationMenu();

            for(int j = 0; j < auxApplicationMenu.Items.Count; j++)
            {
                var item = auxApplicationMenu.Items[j];
                auxApplicationMenu.Items.RemoveAt(j); j--;

                mainApplicationMenu.Items.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Only an object whose exact type is RibbonTab is merged by header. Subclasses and all
        /// other items are appended as they are.
        /// </summary>
        public static bool AddItemInRibbon(Ribbon ribbon, object ribbonItem)
        {
            if(ribbon == null || ribbonItem == null) return false;

            if(ribbonItem.GetType() == typeof(RibbonTab))
            {
                RibbonTab ribbonTab = (RibbonTab)ribbonItem;
                return AddRibbonTab(ribbon, ribbonTab);
            }

            ribbon.Items.Add(ribbonItem);
            return true;
        }

        public static bool AddItemInRibbonTab(RibbonTab ribbonTab, object ribbonItem)
        {
            if(ribbonTab == null || ribbonItem == null) return false;

            if(ribbonItem is RibbonGroup)
            {
                RibbonGroup ribbonGroup = (RibbonGroup)ribbonItem;
                return AddRibbonGroup(ribbonTab, ribbonGroup);
            }

            ribbonTab.Items.Add(ribbonItem);
            return true;
        }


        /// <summary>
        /// Tabs match on Header.ToString(), so a tab whose header text equals an existing one is
        /// merged into it. Returns false after adding a new tab, and the merge result when a match
        /// was found.
        /// </summary>
        public static bool AddRibbonTab(Ribbon ribbon, RibbonTab ribbonTab)
        {
            if(ribbon == null || ribbonTab == null) return false;

            string ribbonTabName = string.Empty;
            if(ribbonTab.Header != null)
                ribbonTabName = ribbonTab.Header.ToString();

            RibbonTab existingTab = GetRibbonTab(ribbon, ribbonTabName);
            if(existingTab == null)
            {
                ribbon.Items.Add(ribbonTab);
            }
            else
            {
                return MergeRibbonTabs(existingTab, ribbonTab);
            }

            return false;
        }

        /// <summary>
        /// A new group with a null header searches for an empty name, while existing headerless
        /// groups are named "Dummy" by GetRibbonGroupName, so two headerless groups are not merged.
        /// Returns false after adding and the merge result otherwise.
        /// </summary>
        public static bool AddRibbonGroup(RibbonTab ribbonTab, RibbonGroup ribbonGroup)
        {
            if(ribbonTab == null || ribbonGroup == null) return false;


            string ribbonGroupName = string.Empty;
            if(ribbonGroup.Header != null)
                ribbonGroupName = GetRibbonGroupName(ribbonGroup);

            RibbonGroup existingGroup = GetRibbonGroup(ribbonTab, ribbonGroupName);
            if(existingGroup == null)
            {
                ribbonTab.Items.Add(ribbonGroup);
                // A GrRibbonGroup is also subscribed to its tab's SizeChanged, so tab resizes
                // re-run its header choice even when the group's own size is unchanged.
                if(ribbonGroup is GrRibbonGroup)
                {
                    GrRibbonGroup grRibbonGroup = (GrRibbonGroup)ribbonGroup;
                    ribbonTab.SizeChanged += grRibbonGroup.GrRibbonGroup_SizeChanged;
                }
            }
            else
            {
                return MergeRibbonGroups(existingGroup, ribbonGroup);
            }

            return false;
        }

        /// <summary>
        /// An empty tabName matches the first tab whose header is null or empty. Otherwise the
        /// match is case-sensitive ordinal equality on header text. Only items whose exact type is
        /// RibbonTab are checked.
        /// </summary>
        public static RibbonTab GetRibbonTab(Ribbon ribbon, string tabName)
        {
            if(ribbon == null) return null;

            for(int ribbonI = 0; ribbonI < ribbon.Items.Count; ribbonI++)
            {
                if(ribbon.Items[ribbonI].GetType() == typeof(RibbonTab))
                {
                    RibbonTab tab = (RibbonTab)ribbon.Items[ribbonI];
                    string tabHeader = string.Empty;
                    if(tab.Header != null)
                        tabHeader = tab.Header.ToString();

                    if(string.IsNullOrEmpty(tabName) && string.IsNullOrEmpty(tabHeader)) return tab;
                    if(!string.IsNullOrEmpty(tabName) && tabName.Equals(tabHeader)) return tab;
                }
            }

            return null;
        }

        /// <summary>
        /// Same matching rules as GetRibbonTab, except that any RibbonGroup subclass is checked and
        /// names come from GetRibbonGroupName.
        /// </summary>
        public static RibbonGroup GetRibbonGroup(RibbonTab ribbonTab, string groupName)
        {
            if(ribbonTab == null) return null;

            for(int tabI = 0; tabI < ribbonTab.Items.Count; tabI++)
            {
                if(ribbonTab.Items[tabI] is RibbonGroup)
                {
                    RibbonGroup ribbonGroup = (RibbonGroup)ribbonTab.Items[tabI];

                    string groupHeader = GetRibbonGroupName(ribbonGroup);

                    if(string.IsNullOrEmpty(groupName) && string.IsNullOrEmpty(groupHeader)) return ribbonGroup;
                    if(!string.IsNullOrEmpty(groupName) && groupName.Equals(groupHeader)) return ribbonGroup;
                }
            }

            return null;
        }

        /// <summary>
        /// For a Grid header, the name is the text of its first direct TextBlock child. A Grid with
        /// none falls through to ToString(). Other headers use ToString(), so a string header is
        /// its own name.
        /// </summary>
        private static string GetRibbonGroupName(RibbonGroup ribbonGroup)
        {
            if(ribbonGroup == null || ribbonGroup.Header == null) return "Dummy";

            if(ribbonGroup.Header.GetType() == typeof(Grid))
            {
                Grid headerContentGrid = (Grid)ribbonGroup.Header;


                foreach(var grChild in headerContentGrid.Children)
                {
                    if(grChild.GetType() != typeof(TextBlock)) continue;

                    TextBlock headerTextBlock = (TextBlock)grChild;
                    return headerTextBlock.Text;
                }
            }

            return ribbonGroup.Header.ToString();
        }

        /// <summary>
        /// The Tag counts as an app name only when it is a string. With any other Tag, every tab,
        /// group or button that carries an App filter is removed (see RemoveItem). Only items whose
        /// exact type is RibbonTab are examined.
        /// </summary>
        public static void FilterRibbon(Ribbon ribbon, object ribbonTag)
        {
            string appName = null;
            if(ribbonTag != null && ribbonTag.GetType() == typeof(string))
                appName = (string)ribbonTag;

            for(int i = 0; i < ribbon.Items.Count; i++)
            {
                var ribbonItem = ribbon.Items[i];

                if(ribbonItem == null) continue;

                if(ribbonItem.GetType() == typeof(RibbonTab))
                {
                    RibbonTab ribbonTab = (RibbonTab)ribbonItem;

                    if(RemoveItem(ribbonTab.Tag, appName))
                    {
                        // Stepping i back after RemoveAt keeps the item that shifted into slot i
                        // from being skipped; the filter loops below rely on the same step.
                        ribbon.Items.RemoveAt(i); i--;
                    }
                    else
                    {
                        FilterRibbonTab(ribbonTab, appName);
                        // A tab left with no items after filtering is removed, including one that
                        // started empty.
                        if(ribbonTab.Items.Count == 0)
                        {
                            ribbon.Items.RemoveAt(i); i--;
                        }
                    }
                }
            }
        }

        public static void FilterRibbonTab(RibbonTab ribbonTab, string AppName)
        {
            for(int i = 0; i < ribbonTab.Items.Count; i++)
            {
                var ribbonItem = ribbonTab.Items[i];

                if(ribbonItem == null) continue;

                if(ribbonItem is RibbonGroup)
                {
                    RibbonGroup ribbonGroup = (RibbonGroup)ribbonItem;

                    // Any RibbonGroup subclass, such as GrRibbonGroup, is filtered here. A group
                    // is dropped when its own filter excludes the app or when nothing remains in
                    // it.
                    if(RemoveItem(ribbonGroup.Tag, AppName))
                    {
                        ribbonTab.Items.RemoveAt(i); i--;
                    }
                    else
                    {
                        FilterRibbonGroup(ribbonGroup, AppName);
                        if(ribbonGroup.Items.Count == 0)
                        {
                            ribbonTab.Items.RemoveAt(i); i--;
                        }
                    }
                }
            }
        }

        public static void FilterRibbonGroup(RibbonGroup ribbonGroup, string AppName)
        {
            for(int i = 0; i < ribbonGroup.Items.Count; i++)
            {
                var ribbonItem = ribbonGroup.Items[i];

                if(ribbonItem == null) continue;

                // Only these four exact types are tested. Subclasses such as GrRibbonSplitButton
                // and other item types are never removed, and the children of a RibbonControlGroup
                // are not examined one by one.
                if(ribbonItem.GetType() == typeof(RibbonButton) ||
                   ribbonItem.GetType() == typeof(RibbonSplitButton) ||
                   ribbonItem.GetType() == typeof(RibbonToggleButton) ||
                   ribbonItem.GetType() == typeof(RibbonControlGroup))
                {
                    FrameworkElement ribbonElement = (FrameworkElement)ribbonItem;
                    if(RemoveItem(ribbonElement.Tag, AppName))
                    {
                        ribbonGroup.Items.RemoveAt(i); i--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the item should go. An item without an App filter stays. An item with
        /// a filter is removed when there is no app name, and otherwise stays only if its list
        /// holds the exact app name. Example: tag App:A,B with app C is removed, and with app B it
        /// stays.
        /// </summary>
        public static bool RemoveItem(object ObjectTag, string RibbonAppName)
        {
            List<string> customAppFilter = GetCustomAppFilter(ObjectTag);

            if(customAppFilter == null || customAppFilter.Count == 0) return false;
            if(string.IsNullOrEmpty(RibbonAppName)) return true;

            return !customAppFilter.Contains(RibbonAppName);
        }

        /// <summary>
        /// Pulling sort. Example with indexes [3, none, 1, 2]: the tab with index 3 pulls 1 to slot
        /// 0 and then 2 to slot 1, giving [1, 2, 3, none]. Revisiting the slots then finds nothing
        /// smaller to their right.
        /// </summary>
        public static void OrderRibbon(Ribbon ribbon)
        {
            if(ribbon == null) return;

            for(int tab = 0; tab < ribbon.Items.Count; tab++)
            {
                var ribbonItem = ribbon.Items[tab];

                if(ribbonItem == null) continue;

                if(ribbonItem.GetType() != typeof(RibbonTab)) continue;

                RibbonTab ribbonTab = (RibbonTab)ribbonItem;

                int tabIndex = GetCustomTabIndex(ribbonTab.Tag);
                // 9999 is also the value for a missing Index, so an explicit Index:9999 behaves
                // the same as none and such tabs never pull others.
                if(tabIndex == 9999) continue;

                int toTheLeft = 0;
                // Each later tab with a smaller Index is inserted at tab + toTheLeft, just in
                // front of the current tab, keeping the order in which they were found. Removing
                // first and then inserting earlier leaves the next unchecked tab at left + 1, so
                // none is skipped.
                for(int left = tab + 1 + toTheLeft; left < ribbon.Items.Count; left++)
                {
                    var leftItem = ribbon.Items[left];
                    if(leftItem == null) continue;
                    if(leftItem.GetType() != typeof(RibbonTab)) continue;

                    RibbonTab leftRibbonTab = (RibbonTab)leftItem;

                    int leftTabIndex = GetCustomTabIndex(leftRibbonTab.Tag);
                    if(leftTabIndex < tabIndex)
                    {
                        ribbon.Items.RemoveAt(left);
                        ribbon.Items.Insert(tab + toTheLeft, leftRibbonTab);
                        toTheLeft++;
                    }
                }

                // Stepping back revisits this slot, which now holds the first pulled tab. Equal
                // indexes never move, so ties keep their relative order.
                if(toTheLeft > 0)
                    tab--;
            }

            // Groups are sorted only after the tab order is final, and each tab is visited once.
            for(int t = 0; t < ribbon.Items.Count; t++)
            {
                var tabItem = ribbon.Items[t];

                if(tabItem == null) continue;

                if(tabItem.GetType() != typeof(RibbonTab)) continue;

                RibbonTab tab = (RibbonTab)tabItem;

                OrderRibbonTab(tab);
            }

        }

        /// <summary>
        /// Same pulling sort as OrderRibbon, applied to groups (any RibbonGroup subclass) and then
        /// to each group's items.
        /// </summary>
        public static void OrderRibbonTab(RibbonTab ribbonTab)
        {
            if(ribbonTab == null) return;

            for(int g = 0; g < ribbonTab.Items.Count; g++)
            {
                var ribbonGroupItem = ribbonTab.Items[g];

                if(ribbonGroupItem == null) continue;

                if(!(ribbonGroupItem is RibbonGroup)) continue;

                RibbonGroup ribbonGroup = (RibbonGroup)ribbonGroupItem;

                int groupIndex = GetCustomTabIndex(ribbonGroup.Tag);
                if(groupIndex == 9999) continue;

                int gToTheLeft = 0;
                for(int left = g + 1 + gToTheLeft; left < ribbonTab.Items.Count; left++)
                {
                    var leftItem = ribbonTab.Items[left];
                    if(leftItem == null) continue;
                    if(!(leftItem is RibbonGroup)) continue;

                    RibbonGroup leftRibbonGroup = (RibbonGroup)leftItem;

                    int leftGroupIndex = GetCustomTabIndex(leftRibbonGroup.Tag);
                    if(leftGroupIndex < groupIndex)
                    {
                        ribbonTab.Items.RemoveAt(left);
                        ribbonTab.Items.Insert(g + gToTheLeft, leftRibbonGroup);
                        gToTheLeft++;
                    }
                }

                if(gToTheLeft > 0)
                    g--;
            }

            for(int i = 0; i < ribbonTab.Items.Count; i++)
            {
                var item = ribbonTab.Items[i];

                if(item == null) continue;

                if(!(item is RibbonGroup)) continue;

                RibbonGroup ribbonGroup = (RibbonGroup)item;

                OrderRibbonGroup(ribbonGroup);
            }

        }

        /// <summary>
        /// Any FrameworkElement item takes part in the sort. Other items are neither pivots nor
        /// pulled, though insertions in front of them shift their positions.
        /// </summary>
        public static void OrderRibbonGroup(RibbonGroup ribbonGroup)
        {
            if(ribbonGroup == null) return;

            for(int b = 0; b < ribbonGroup.Items.Count; b++)
            {
                var buttonItem = ribbonGroup.Items[b];

                if(buttonItem == null) continue;
                if(!(buttonItem is FrameworkElement)) continue;

                FrameworkElement button = (FrameworkElement)buttonItem;

                int buttonIndex = GetCustomTabIndex(button.Tag);
                if(buttonIndex == 9999) continue;

                int bToTheLeft = 0;
                for(int bleftI = b + 1 + bToTheLeft; bleftI < ribbonGroup.Items.Count; bleftI++)
                {
                    var leftItem = ribbonGroup.Items[bleftI];
                    if(leftItem == null) continue;
                    if(!(leftItem is FrameworkElement)) continue;

                    FrameworkElement leftButton = (FrameworkElement)leftItem;

                    int leftButtonIndex = GetCustomTabIndex(leftButton.Tag);

                    if(leftButtonIndex < buttonIndex)
                    {
                        ribbonGroup.Items.RemoveAt(bleftI);
                        ribbonGroup.Items.Insert(b + bToTheLeft, leftButton);
                        bToTheLeft++;
                    }
                }

                if(bToTheLeft > 0)
                    b--;
            }

        }

        /// <summary>
        /// Reads the number after Index: in a dash-separated tag, e.g. "App:Main-Index:3" gives 3.
        /// Returns 9999 when the tag is not a string or has no segment starting with Index, and
        /// also when the first such segment does not have exactly one colon.
        /// </summary>
        public static int GetCustomTabIndex(object customTag)
        {
            int defaultOrder = 9999;

            if(customTag == null || customTag.GetType() != typeof(string)) return defaultOrder;

            string customString = (string)customTag;
            // The whole string is tested, but a segment must start with Index, so "MyIndex:3"
            // still yields 9999.
            if(!customString.Contains("Index")) return defaultOrder;

            string[] strings = customString.Split('-');
            if(strings == null) return defaultOrder;

            for(int j = 0; j < strings.Length; j++)
            {
                if(!strings[j].StartsWith("Index")) continue;

                string[] stringFilter = strings[j].Split(':');
                if(stringFilter == null || stringFilter.Length != 2) return defaultOrder;

                try
                {
                    defaultOrder = System.Convert.ToInt32(stringFilter[1]);
                }
                catch(System.Exception)
                {
                    // A number that fails to parse skips to the next segment. Because '-' splits
                    // the tag, "Index:-3" leaves an empty number and no later Index segment, so
                    // the result is 9999.
                    continue;
                }

                break;
            }

            return defaultOrder;
        }

        /// <summary>
        /// Returns the comma-separated names of the first segment starting with App, e.g.
        /// "Index:1-App:Main,Tools" gives Main and Tools. Returns null when the tag is not a string
        /// or that segment lacks exactly one colon. Names are not trimmed, so "App:Main, Tools"
        /// yields " Tools".
        /// </summary>
        public static List<string> GetCustomAppFilter(object customTag)
        {
            if(customTag == null || customTag.GetType() != typeof(string)) return null;

            string customString = (string)customTag;
            if(!customString.Contains("App")) return null;

            string[] strings = customString.Split('-');
            if(strings == null) return null;

            for(int j = 0; j < strings.Length; j++)
            {
                if(!strings[j].StartsWith("App")) continue;

                string[] stringFilter = strings[j].Split(':');
                if(stringFilter == null || stringFilter.Length != 2) return null;

                string[] listOfApps = stringFilter[1].Split(',');
                if(listOfApps != null)
                    return listOfApps.ToList();

                return null;
            }

            return null;
        }

        /// <summary>
        /// Numbers the RibbonButtons found directly inside StackPanel items of the group. The
        /// counter runs 1 to 9 and then restarts at 1, with a suffix that goes from none to 0, X, Y
        /// and then stays Z. With Prefix A, the first nine buttons get A1 to A9, the next nine A10
        /// to A90, and the nineteenth A1X.
        /// </summary>
        public static void UpdateKeyTips(RibbonGroup ribbonGroup, string Prefix)
        {
            if(ribbonGroup == null) return;

            int counter = 1;
            string prefix = string.Empty;

            foreach(var item in ribbonGroup.Items)
            {
                if(item == null || item.GetType() != typeof(StackPanel))
                {
                    continue;
                }

                StackPanel stackPanel = (StackPanel)item;

                foreach(var stackItem in stackPanel.Children)
                {
                    if(stackItem == null || stackItem.GetType() != typeof(RibbonButton))
                    {
                        continue;
                    }

                    RibbonButton button = (RibbonButton)stackItem;
                    // The key tip is cleared first, so buttons in a hidden StackPanel end with
                    // none and do not use up a number.
                    button.KeyTip = null;

                    if(stackPanel.Visibility == Visibility.Visible && stackPanel.Visibility == Visibility.Visible)
                    {
                        if(string.IsNullOrEmpty(Prefix))
                            button.KeyTip = counter++ + prefix;
                        else
                            button.KeyTip = Prefix + counter++ + prefix;
                    }

                    // The counter only grows for visible panels, so this fires right after the
                    // ninth numbered button of each series.
                    if(counter == 10)
                    {
                        counter = 1;
                        prefix = string.IsNullOrEmpty(prefix) ? "0" : (prefix.Equals("0") ? "X" : (prefix.Equals("X") ? "Y" : "Z"));
                    }
                }
            }
        }

        /// <summary>
        /// Every ribbon item is expected to be a tab, since that as-cast result is used directly.
        /// Tab items that are not groups are skipped.
        /// </summary>
        private static void RibbonGroupCollapseVerification(Ribbon mainRibbon)
        {
            // One definition instance with IsCollapsed false is shared by every qualifying group.
            // Each call appends another, so repeated merges add more entries to the same groups.
            RibbonGroupSizeDefinition galleryCollapsed = new RibbonGroupSizeDefinition();
            galleryCollapsed.IsCollapsed = false;

            for(int i = 0; i < mainRibbon.Items.Count; i++)
            {
                RibbonTab ribbonTab = mainRibbon.Items[i] as RibbonTab;

                for(int j = 0; j < ribbonTab.Items.Count; j++)
                {
                    RibbonGroup ribbonGroup = ribbonTab.Items[j] as RibbonGroup;
                    // Only groups holding exactly one item are changed.
                    if(ribbonGroup != null && ribbonGroup.Items.Count == 1)
                    {
                        object item = ribbonGroup.Items[0];
                        if(item is RibbonControlGroup)
                        {
                            // when one of the children of the ribbon group is RibbonControlGroup
                            // the element is collapsing without collapsing the header
                            // this is a bug in the libraries.
                            continue;
                        }
                        else
                        {
                            ribbonGroup.GroupSizeDefinitions.Add(galleryCollapsed);
                        }
                    }
                }
            }
        }
    }
}
