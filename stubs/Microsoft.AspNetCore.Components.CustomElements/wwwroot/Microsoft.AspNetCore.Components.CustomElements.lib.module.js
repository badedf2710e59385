// Stand-in for the browser side of the Microsoft.AspNetCore.Components.CustomElements package, which
// is not served here. Blazor calls registerBlazorCustomElement for each tag registered with
// RegisterCustomElement; it defines that tag over Blazor.rootComponents.add. A kebab-case attribute
// (api-key) sets its parameter (ApiKey), converted by the parameter's type; a camelCase property
// (apiKey) sets any parameter, objects and functions for EventCallbacks included.
const toKebabCase = name => name.replace(/(?<!^)(?=[A-Z])/g, '-').toLowerCase();
const toCamelCase = name => name[0].toLowerCase() + name.slice(1);

function fromAttribute(value, type) {
  if (value === null) return undefined;
  switch (type) {
    case 'string': return value;
    case 'number': return Number(value);
    case 'boolean': return value !== 'false';
    default:
      try { return JSON.parse(value); } catch { return value; }
  }
}

window.registerBlazorCustomElement = (tagName, parameters) => {
  const byAttribute = new Map(parameters.map(parameter => [toKebabCase(parameter.name), parameter]));

  class BlazorCustomElement extends HTMLElement {
    static observedAttributes = [...byAttribute.keys()];

    parameters = {};
    component = null;

    constructor() {
      super();
      // A property set before the tag was defined shadows the accessor: take it over.
      for (const { name } of parameters) {
        const property = toCamelCase(name);
        if (Object.hasOwn(this, property)) {
          this.parameters[name] = this[property];
          delete this[property];
        }
      }
    }

    attributeChangedCallback(attribute, oldValue, newValue) {
      const parameter = byAttribute.get(attribute);
      this.setParameter(parameter.name, fromAttribute(newValue, parameter.type));
    }

    connectedCallback() {
      this.component = Blazor.rootComponents.add(this, tagName, { ...this.parameters });
    }

    disconnectedCallback() {
      this.component?.then(component => component.dispose());
      this.component = null;
    }

    setParameter(name, value) {
      this.parameters[name] = value;
      // Every update sends the whole set, after the previous one has gone.
      this.component = this.component?.then(async component => {
        await component.setParameters({ ...this.parameters });
        return component;
      }) ?? null;
    }
  }

  for (const { name } of parameters) {
    Object.defineProperty(BlazorCustomElement.prototype, toCamelCase(name), {
      get() { return this.parameters[name]; },
      set(value) { this.setParameter(name, value); }
    });
  }

  customElements.define(tagName, BlazorCustomElement);
};
