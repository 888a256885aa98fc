/*
 * Keeps navigation state in static fields, which outlive scene loads, and works out build indices
 * for moving between book scenes by comparing paths. Sibling lookups compare each candidate's
 * folder prefix and '/' count with LoadedModulePath. The go-up and book-switch methods also record
 * lessonIndexOfLastTask before they return. That value is a tab index derived from the lesson
 * number or name. Every lookup returns -1 when nothing matches, and most of them read
 * LoadedModulePath, so it must be set first.
 */
using UnityEngine;
    using UnityEngine.SceneManagement;
    using TMPro;

    public static class BookNavigation
    {
        /// <summary>
        /// Path of the current module scene. GetNextScene, GetPreviousScene, LoadGoUpSceneFromTask
        /// and the task branch of the tab bookkeeping all start from it.
        /// </summary>
        public static string LoadedModulePath;
        public static bool goStraightToTent=false;
        public static int lessonIndexOfLastTask = -1;
        public static bool isReviewMode = false;
        public static bool isGameMode = false;
        /// <summary>
    /// Searches the scenes after the current one in the same folder and at the same depth.
    /// </summary>
    /// <returns>Returns the next sibling scene index.</returns>
    public static int GetNextScene(){
            int nextSceneIndex = -1;
            // GetSceneByPath only searches loaded scenes, so the module at LoadedModulePath must
            // be loaded for buildIndex to be meaningful.
            Scene currentScene = SceneManager.GetSceneByPath(LoadedModulePath);
            int currentIndex = currentScene.buildIndex;
            // Folder prefix with its trailing '/', e.g. '.../Lesson 1 - Hello Folder/' for
            // '.../Lesson 1 - Hello Folder/Task 1'. A candidate must contain it and have the same
            // '/' count, so scenes in deeper subfolders are skipped.
            string lessonpreviousString = LoadedModulePath.Substring(0,LoadedModulePath.LastIndexOf('/')+1);
            // Takes the first match after the current index, so build settings order sets the
            // reading order.
            for(int j = currentIndex + 1; j < SceneManager.sceneCountInBuildSettings; j++) {
                string scenePath = SceneUtility.GetScenePathByBuildIndex(j);
                if(scenePath.Contains(lessonpreviousString)&&MyGameUtilities.CountCharsInPath(scenePath,'/')==MyGameUtilities.CountCharsInPath(LoadedModulePath,'/')) {
                    // lesson found
                    nextSceneIndex = j;
                    break;
                }
            }
         
            return nextSceneIndex;
        }

    public static int GetPreviousScene(){
            int nextSceneIndex = -1;
            Scene currentScene = SceneManager.GetSceneByPath(LoadedModulePath);
            int currentIndex = currentScene.buildIndex;
            string lessonpreviousString = LoadedModulePath.Substring(0,LoadedModulePath.LastIndexOf('/')+1);
            // Mirrors GetNextScene but scans backwards. The loop stops before build index 0, so
            // that scene is never returned.
            for(int j = currentIndex-1;  j > 0; j--) {
                string scenePath = SceneUtility.GetScenePathByBuildIndex(j);
                if(scenePath.Contains(lessonpreviousString)&&MyGameUtilities.CountCharsInPath(scenePath,'/')==MyGameUtilities.CountCharsInPath(LoadedModulePath,'/')) {
                    // lesson found
                    nextSceneIndex = j;
                    break;
                }
            }
         
            return nextSceneIndex;
        }


        public static int LoadGoUpSceneFromTask(PageManager pageManager){
            int parentSceneIndex = -1;
            //check if its review
            string path = LoadedModulePath;
         
            //Working Example "Workbook EN/AllModules/Lessons/Lesson 1 - Hello Folder/Task 1"
         
            if(path.Contains("Review")){
             //Review W&G EN/AllModules/Lessons/Review 1-2-3/Task 1
                lessonIndexOfLastTask = 5; // reviews always go to the tent
            } else {
                // Skips past the last 'Lesson ' (7 characters) and cuts at the last '-' in the
                // rest. For '.../Lesson 12 - Colours/Task 3' this gives '12 ', which int.Parse
                // accepts with its trailing space. A path with no '-' after the marker makes
                // Substring throw.
                int indexOfLessonNumberPosition = path.LastIndexOf("Lesson ");
                string lessonPath = path.Substring(indexOfLessonNumberPosition+7);
                indexOfLessonNumberPosition = lessonPath.LastIndexOf('-');
                lessonPath = lessonPath.Substring(0, indexOfLessonNumberPosition);

                if(char.IsNumber(lessonPath[0])) {
                    // Lesson numbers cycle through five tabs: 12 % 5 = 2 selects Christmas, and 10
                    // % 5 = 0 selects Stars.
                    switch(int.Parse(lessonPath) % 5) {
                        case 0: lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Stars;
                            break;
                
                        case 1: lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Birthday;
                            break;
                        case 2: lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Christmas;
                            break;
                        case 3: lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Easter;
                            break;
                        case 4: lessonIndexOfLastTask = (int)LessonIndexTabController.Module.WhatsNext;
                            break;
                    }
                } else if(lessonPath.Contains("Birth")) {
                        lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Birthday;
                } else if(lessonPath.Contains("Christ")) {
                        lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Christmas;
                } else if(lessonPath.Contains("Easter")) {
                        lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Easter;
                }
            }

            
            Debug.Log(path);
            // Walks back from the task's own build index down to 1. It returns the first scene
            // whose path has exactly four '/' as counted by CountCharsInPath, or -1 if none is
            // found.
            int buildIndex = SceneUtility.GetBuildIndexByScenePath(path);
            for(int i = buildIndex; i > 0; i--) {
                
                int charcount = MyGameUtilities.CountCharsInPath(SceneUtility.GetScenePathByBuildIndex(i), '/');
                if(charcount == 4) {
                    parentSceneIndex = i;
                    break;
                }
            }
            return parentSceneIndex;
        }

    public static int GetTheOtherBookTypeScene(PageManager pagemanager, bool isIndex, bool isCoursebookToWorkbook){
        // Runs before the null check, so the tab index is recorded even when -1 is returned.
        StoreTheLessonNumberForTabController(pagemanager);
        string path = pagemanager.TasksLessonPath;
        if(path == null) {
            return -1;
        }
        Debug.Log(path);
        // Replace swaps every occurrence of the book name, and the result must equal a
        // build-settings path exactly. For example, 'Coursebook EN/...' becomes 'Workbook EN/...'
        // when isCoursebookToWorkbook is true, or 'W&G EN/...' when it is false.
        if(isCoursebookToWorkbook)
        {
            //if we are in coursebook we change it to the retaated workbook
            if (path.Contains("Coursebook"))
            {
                path = path.Replace("Coursebook", "Workbook");
            }
            else
            {
                path = path.Replace("Workbook", "Coursebook");
            }
            
        }
        else
        {
            if (path.Contains("Coursebook"))
            {
                path = path.Replace("Coursebook", "W&G");
            }
            else
            {
                path = path.Replace("W&G", "Coursebook");
            }
        }
        
        
        return (FindSceneIndexFromScenePath(path));
    }

    /// <summary>
    /// Task pages derive the tab from LoadedModulePath. Other pages copy the tab selected in the
    /// scene's LessonIndexTabController, turning tab 0 into -1.
    /// </summary>
    private static void StoreTheLessonNumberForTabController(PageManager pagemanager)
    {
        string path = LoadedModulePath;
        if (pagemanager.IsTask)
        {
            if (path.Contains("Review"))
            {
                lessonIndexOfLastTask = 5; // reviews always go to the tent
                return;
            }
            else
            {
                int indexOfLessonNumberPosition = path.LastIndexOf("Lesson ");
                string lessonPath = path.Substring(indexOfLessonNumberPosition + 7);
                indexOfLessonNumberPosition = lessonPath.LastIndexOf('-');
                // Trim drops the space before '-', so '12 ' becomes '12' and names can be compared
                // exactly.
                lessonPath = lessonPath.Substring(0, indexOfLessonNumberPosition).Trim();

                if (char.IsDigit(lessonPath[0]))
                {
                    switch (int.Parse(lessonPath) % 5)
                    {
                        case 0:
                            lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Stars;
                            break;

                        case 1:
                            lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Birthday;
                            break;
                        case 2:
                            lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Christmas;
                            break;
                        case 3:
                            lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Easter;
                            break;
                        case 4:
                            lessonIndexOfLastTask = (int)LessonIndexTabController.Module.WhatsNext;
                            break;
                    }
                    return;
                }

                // Unlike LoadGoUpSceneFromTask, names here must match exactly; any other name
                // keeps the previous value.
                if (lessonPath == "Birthday")
                {
                    lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Birthday;
                }
                if (lessonPath == "Christmas")
                {
                    lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Christmas;
                }

                if (lessonPath == "Easter")
                {
                    lessonIndexOfLastTask = (int)LessonIndexTabController.Module.Easter;
                    return;
                }
            }
        }
        else
        {
            // Requires a LessonIndexTabController in the loaded scenes.
            int indexofTab = GameObject.FindObjectOfType<LessonIndexTabController>().newSelectedTab;
            if (indexofTab == 0)
            {
                lessonIndexOfLastTask = -1; // this will result in a go to the tent from another lesson or reviews, i.e. no animation
            }
            else
            {
                lessonIndexOfLastTask = indexofTab;
            }
        }
    }

    /// <summary>
    /// Linear search of build settings for an exact, case-sensitive path.
    /// </summary>
    private static int FindSceneIndexFromScenePath(string path){
        int theSceneIndex = -1;
        for(int j = 0; j < SceneManager.sceneCountInBuildSettings; j++) {
            string scenePath = SceneUtility.GetScenePathByBuildIndex(j);
            if(path == scenePath) {
                theSceneIndex = j;
                break;
            }
        }

        return theSceneIndex;
    }
}
