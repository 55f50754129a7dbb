using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PrideRia.Services.UI
{
    public class TabControlHelper
    {
        TabControl m_tabControl; //the TabControl we are managing  
        /// <summary>
        /// Each pair keeps a page with the index it had when the helper was built; ShowPage
        /// restores to that index, so pages added to the control later are unknown to GetPair.
        /// </summary>
        List<KeyValuePair<TabPage, int>> m_TabPageList; //list pairs for all the tabs in the TabControl, to store both the tab and the initial position

        /// <summary>
        /// Snapshots the control's pages and their order at construction; the helper tracks only
        /// these pages afterwards.
        /// </summary>
        public TabControlHelper(TabControl tabControl)
        {
            m_tabControl = tabControl;//get the child tabcontrol
            m_TabPageList = new List<KeyValuePair<TabPage, int>>(); //create a new list

            //add a tab in m_TabPageList for each tab in m_tabcontrol, setting the key to the actual tab and the value to the index of the tabs
            for (int i = 0; i < tabControl.TabPages.Count; i++)
            {
                m_TabPageList.Add(new KeyValuePair<TabPage, int>(tabControl.TabPages[i], i));
            }
        }

        //Method that hides all of the pages
        public void HideAllPages()
        {
            //loop thorugh the pairs and remove them all
            for (int i = 0; i < m_TabPageList.Count; i++)
            {
                m_tabControl.TabPages.Remove(m_TabPageList[i].Key);
            }
        }

        //Method that shows all of the pages
        public void ShowAllPages()
        {
            //loop thorugh the pairs and add back all the pair keys (which are the tabs)
            for (int i = 0; i < m_TabPageList.Count; i++)
            {
                // Adds pages in their original order without checking presence, so calling this
                // while some are still shown adds them again.
                m_tabControl.TabPages.Add(m_TabPageList[i].Key);
            }
        }

        //Method to allow hiding a specific tab
        public void HidePage(TabPage tabpage)
        {
            if (!m_tabControl.TabPages.Contains(tabpage))//if the tabpage can be found in the tabcontrol then simply remove it
                return;

            m_tabControl.TabPages.Remove(tabpage);
        }

        //method to allow showing a specific tab
        public void ShowPage(TabPage tabpage)
        {
            // Showing an already visible page does nothing, so repeated calls are harmless.
            if (m_tabControl.TabPages.Contains(tabpage))//if the tabpage was not found in the tabcontrol, return the pair to it 
                return;//and add it back

            // A page not captured in the constructor makes First throw InvalidOperationException.
            InsertPage(GetPair(tabpage).Key, GetPair(tabpage).Value); //Insert the tabpage (by calling getpair to find it)
        }

        //this version, takes in the page and index stored in the pair, and inserts it into the controls
        private void InsertPage(TabPage page, int index)
        {
            // The stored original index can exceed the current tab count when earlier pages are
            // still hidden, so it is mapped to the number of visible tracked pages that precede it.
            index = m_TabPageList.Count(pair => pair.Value < index && m_tabControl.TabPages.Contains(pair.Key));
            if (index < 0 || index > m_tabControl.TabCount)//if the index is less than 0 or more than the # of tabs
                throw new ArgumentException("The TabPage index must be between 0 and " + m_tabControl.TabCount);//then raise an exception

            // WinForms has no direct insert-at for this path, so the page is appended and then
            // bubbled left one swap at a time.
            m_tabControl.TabPages.Add(page); //re add the tabpage to the very end of tabcontrol (this allows us to then move it into the correct place)

            // When the stored index already equals the last slot, the appended page is in place
            // and no swap is needed.
            if (index < m_tabControl.TabCount - 1)// if the tabpage wasnt orginially at the end
                do
                {
                    /*we loop through, swapping the tab we added backwards, moving it to its intended
                     * index, everything else then gets pushed backwards when we call swap tabpages from the list
                     */
                    SwapTabPages(page, (TabPage)m_tabControl.TabPages[m_tabControl.TabPages.IndexOf(page) - 1]);
                }
                while (m_tabControl.TabPages.IndexOf(page) != index);

            // Showing a page also selects it.
            m_tabControl.SelectedTab = page; //select the re-added tab
        }

        //method that swaps tabpages, takes in pages a and b, which are the two you want to have swapped
        private void SwapTabPages(TabPage tabpage1, TabPage tabpage2)
        {
            //if the tabcontrol doesnt contain either of the tabpages, throw new exception
            if (!m_tabControl.TabPages.Contains(tabpage1) || !m_tabControl.TabPages.Contains(tabpage2))
                throw new ArgumentException("Tabs arguments don't exist in this TabControlHelper's TabControl.");

            int Index1 = m_tabControl.TabPages.IndexOf(tabpage1);//find where tabpage1 is
            int Index2 = m_tabControl.TabPages.IndexOf(tabpage2);//find where tabpage2 is
            // Each assignment uses an index found before either write, so the two pages trade
            // places.
            m_tabControl.TabPages[Index1] = tabpage2; //set tabpage1 index into tabpage2 space in the list
            m_tabControl.TabPages[Index2] = tabpage1; //set tabpage2 index into tabpage1 space in the list
        }

        //custom method intended to get the KVPair to find its orginal page and orginal position in the list.
        //It accepts a tabpage and returns its paired match
        KeyValuePair<TabPage, int> GetPair(TabPage page)
        {
            //linq query, where pair in  list where the key is the page, get me the pair
            return m_TabPageList.Where(pair => pair.Key == page).First();//that way pair is now what we look for if we want position or tabpage
        }                                    //call it like.  GetPair(somePage).Value or .Key
                                             //Value is the tab pages position, .Key is  the TabPage
    }

}
