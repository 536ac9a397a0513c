// Stand-in for PixelCrushers.DialogueSystem.NGUI.NGUIDialogueUI: shows the line in a label and
// each response as a copy of a button template; a click on a response or on continue goes on.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class NGUIDialogueUI : MonoBehaviour, IDialogueUI
    {
        public GameObject subtitlePanel;
        public UILabel subtitleLabel;
        public UILabel speakerNameLabel;
        public UIButton continueButton;
        public GameObject responsePanel;
        /// <summary>Kept inactive; each response is a copy beside it, its first UILabel holding the text.</summary>
        public UIButton responseButtonTemplate;

        private readonly List<UIButton> responseButtons = new List<UIButton>();

        /// <summary>The buttons of the responses now shown, in order.</summary>
        public List<UIButton> ResponseButtons => responseButtons;

        private void Awake()
        {
            if (responseButtonTemplate != null)
            {
                responseButtonTemplate.gameObject.SetActive(false);
            }
            if (continueButton != null)
            {
                EventDelegate.Add(continueButton.onClick, OnContinue);
            }
            if (!DialogueManager.IsConversationActive)
            {
                SetActive(subtitlePanel, false);
                SetActive(responsePanel, false);
            }
        }

        public void Open()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            HideResponses();
            SetActive(subtitlePanel, false);
        }

        public void ShowSubtitle(Subtitle subtitle)
        {
            // Only the text and speaker name are set here, always on the one subtitle panel. The
            // Dialogue System's UI picks the NPC or player subtitle panel by speaker and also
            // shows portraits.
            SetActive(subtitlePanel, true);
            if (subtitleLabel != null)
            {
                subtitleLabel.text = subtitle.text;
            }
            if (speakerNameLabel != null)
            {
                speakerNameLabel.text = DialogueManager.GetLocalizedText(subtitle.speakerName);
            }
        }

        public void HideSubtitle(Subtitle subtitle)
        {
            SetActive(subtitlePanel, false);
        }

        public void ShowResponses(Subtitle subtitle, Response[] responses)
        {
            ClearResponseButtons();
            SetActive(responsePanel, true);
            if (responseButtonTemplate == null)
            {
                return;
            }
            GameObject template = responseButtonTemplate.gameObject;
            for (int i = 0; i < responses.Length; i++)
            {
                Response response = responses[i];
                GameObject copy = Instantiate(template, template.transform.parent);
                copy.name = "Response " + i;
                UILabel label = copy.GetComponentInChildren<UILabel>(true);
                if (label == null)
                {
                    label = copy.AddComponent<UILabel>();
                }
                label.text = response.text;
                UIButton button = copy.GetComponent<UIButton>();
                EventDelegate.Set(button.onClick, () => OnResponse(response));
                responseButtons.Add(button);
                copy.SetActive(true);
            }
        }

        public void HideResponses()
        {
            ClearResponseButtons();
            SetActive(responsePanel, false);
        }

        public void OnContinue()
        {
            DialogueSystemController instance = DialogueManager.Instance;
            if (instance != null && instance.ConversationController != null)
            {
                instance.ConversationController.OnContinue();
            }
        }

        private void OnResponse(Response response)
        {
            DialogueSystemController instance = DialogueManager.Instance;
            if (instance != null && instance.ConversationController != null)
            {
                instance.ConversationController.OnSelectedResponse(response);
            }
        }

        private void ClearResponseButtons()
        {
            foreach (UIButton button in responseButtons)
            {
                if (button != null)
                {
                    button.gameObject.SetActive(false);
                    Destroy(button.gameObject);
                }
            }
            responseButtons.Clear();
        }

        private static void SetActive(GameObject go, bool value)
        {
            if (go != null)
            {
                go.SetActive(value);
            }
        }
    }
}
